using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// Quests, Exchange and Touch_gestures through the game, started afresh for each test.
public partial class QuestsExchangeTests : GameTest
{
	readonly int questsBeaten;

	public QuestsExchangeTests()
	{
		questsBeaten = PlayerProgress.GetNumberOfQuestsBeaten();
		Commands.Start(dataPath);
	}

	public override void Dispose()
	{
		int exceptions = Engine.Exceptions.Count;
		base.Dispose();
		Assert.Equal(0, exceptions);
	}

	[Fact]
	public void AQuestBeatenByItsEventQueuesItsPopupAndProgressText()
	{
		Assert.False(Quests.comp.hasPlayerBeatenQuestInSlot(0));

		FrontEnd.comp.StartShuffle();	// the first quest is to use a hint

		Assert.True(Quests.comp.hasPlayerBeatenQuestInSlot(0));
		Assert.False(Quests.comp.hasPlayerBeatenQuestInSlot(1));
		Assert.Contains(Popup.popupid.QUEST_BEATEN, Popup.popupQueue);
		Assert.Equal("Use 1 shuffle(s) 1/1", Quests.comp.GetQuestProgressInfoString());
		Assert.Equal(Quests.comp.GetQuestProgressInfoString(), Popup.questprogressQueue[0]);
		Assert.Equal(questsBeaten + 1, PlayerProgress.GetNumberOfQuestsBeaten());
		Assert.Equal(0, PlayerProgress.LastQuestBeaten);
	}

	[Fact]
	public void ANewGroupComesWhenAGroupIsDone()
	{
		string[] firstGroup = new string[3];
		for (int i = 0; i < 3; i++)
		{
			firstGroup[i] = Quests.comp.findNameofValidQuestforSlotNum(i, false, false);
		}
		int easy = 0;
		while (TextDataCreator.comp.getDifficulty(easy) != 0)
		{
			easy++;
		}

		FrontEnd.comp.StartShuffle();
		Grid.comp.gridX = easy % 25;
		Grid.comp.gridY = easy / 25;
		Grid.comp.puzzledoing = easy;
		Titles.comp.SolvePuzzle();	// a section, and an easy one

		Assert.Equal(1, Quests.comp.findFirstNonCompleteQuestGroup());
		Assert.Equal(questsBeaten + 3, PlayerProgress.GetNumberOfQuestsBeaten());
		Assert.Equal(2, PlayerProgress.LastQuestBeaten);
		Assert.Equal("Complete 1 easy section(s) 1/1", Popup.questprogressQueue[2]);
		for (int i = 0; i < 3; i++)
		{
			Assert.False(Quests.comp.hasPlayerBeatenQuestInSlot(i));
			Assert.Equal(firstGroup[i], Quests.comp.findNameofValidQuestforSlotNum(i, false, true));
		}
		Assert.Equal("Find 1 animal(s)", Quests.comp.findNameofValidQuestforSlotNum(0, false, false));
	}

	[Fact]
	public void APinchRaisesPinchedOnce()
	{
		int pinches = 0;
		Touch_gestures.comp.Pinched += (object sender) => pinches++;

		Commands.Run("pinch 320 568");

		Assert.Equal(1, pinches);
	}
}
