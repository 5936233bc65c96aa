/*
 * Reads the count of beaten quests before the game starts for each test, so a test can check the
 * count grew by exactly three.
 */
using System;
using UnityEngine;
using Xunit;

// Quests through the game, started afresh for each test.
public class QuestsExchangeTests : GameTest
{
	readonly int questsBeaten;

	public QuestsExchangeTests()
	{
		questsBeaten = PlayerProgress.GetNumberOfQuestsBeaten();
		Commands.Start(dataPath);
	}

	[Fact]
	public void ANewGroupComesWhenAGroupIsDone()
	{
		string[] firstGroup = new string[3];
		for (int i = 0; i < 3; i++)
		{
			firstGroup[i] = Quests.comp.findNameofValidQuestforSlotNum(i, false, false);
		}
		// Finds the first puzzle of difficulty 0. The grid is 25 wide, so puzzle 27 would give
		// gridX 2 and gridY 1.
		int easy = 0;
		while (TextDataCreator.comp.getDifficulty(easy) != 0)
		{
			easy++;
		}

		FrontEnd.comp.StartShuffle();
		Grid.comp.gridX = easy % 25;
		Grid.comp.gridY = easy / 25;
		Grid.comp.puzzledoing = easy;
		// Beating the easy section completes all three quests of the first group at once, which
		// opens group 1.
		Titles.comp.SolvePuzzle();	// a section, and an easy one

		Assert.Equal(1, Quests.comp.findFirstNonCompleteQuestGroup());
		Assert.Equal(questsBeaten + 3, PlayerProgress.GetNumberOfQuestsBeaten());
		Assert.Equal(2, PlayerProgress.LastQuestBeaten);
		Assert.Equal("Complete 1 easy section(s) 1/1", Popup.questprogressQueue[2]);
		for (int i = 0; i < 3; i++)
		{
			// After the group is exchanged, no slot counts as beaten. With the third argument
			// true, each slot still names its quest from the old group.
			Assert.False(Quests.comp.hasPlayerBeatenQuestInSlot(i));
			Assert.Equal(firstGroup[i], Quests.comp.findNameofValidQuestforSlotNum(i, false, true));
		}
		Assert.Equal("Find 1 animal(s)", Quests.comp.findNameofValidQuestforSlotNum(0, false, false));
	}

	[Fact]
	public void AQuestNeedingMoreTrophiesThanAreLeftIsNotValidAndAFullProgressQueueKeepsItsOrder()
	{
		// With trophies 0 to 43 owned, a quest to find one more trophy stays valid, but one to
		// find three does not.
		for (int i = 0; i < 44; i++)
			PlayerProgress.SetPlayerOwnsTrophy(i);
		Assert.True(TextDataCreator.comp.checkValidQuest(Quests.questType.FINDATROPHY, 1, string.Empty));
		Assert.False(TextDataCreator.comp.checkValidQuest(Quests.questType.FINDATROPHY, 3, string.Empty));

		// Slots 0 to 8 keep their strings and the new progress goes into slot 9.
		for (int i = 0; i < 9; i++)
			Popup.questprogressQueue[i] = "progress " + i;
		Popup2.comp.QueueAQuestProgress();
		Assert.Equal("progress 1", Popup.questprogressQueue[1]);
		Assert.Equal(Quests.comp.GetQuestProgressInfoString(), Popup.questprogressQueue[9]);
	}
}
