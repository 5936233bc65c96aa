using UnityEngine;

/// <summary>
/// 57 quests in 19 groups of three. The three slots hold the first group not yet complete; once
/// all three are beaten the next group takes their place. Each slot counts its own progress from
/// when its group came up. The group, the slots' progress and the beaten flags are kept in
/// PlayerPrefs.
/// </summary>
public class Quests : MonoBehaviour
{
	public enum questType
	{
		COMPLETETHEMEDSECTION,
		COMPLETEEASYSECTION,
		COMPLETEMEDIUMSECTION,
		COMPLETEHARDSECTION,
		COMPLETESUPERHARDSECTION,
		FINDFLIGHT,
		FINDTRANSPORT,
		FINDPEOPLE,
		FINDANANIMAL,
		FINDFOOD,
		FINDATROPHY,
		COMPLETEATROPHYSET,
		COMPLETETOPROW,
		COMPLETEBOTTOMROW,
		COMPLETELEFTCOLUMN,
		COMPLETERIGHTCOLUMN,
		USEAHINT
	}

	private const int numGroups = 19;

	// Quest n is slot n % 3 of group n / 3. A row or column quest needs every section of its line.
	private static readonly questType[] questTypes =
	{
		questType.USEAHINT, questType.COMPLETETHEMEDSECTION, questType.COMPLETEEASYSECTION,
		questType.FINDANANIMAL, questType.COMPLETETHEMEDSECTION, questType.FINDATROPHY,
		questType.COMPLETEMEDIUMSECTION, questType.FINDFOOD, questType.USEAHINT,
		questType.FINDPEOPLE, questType.COMPLETEEASYSECTION, questType.FINDFLIGHT,
		questType.COMPLETEHARDSECTION, questType.FINDTRANSPORT, questType.COMPLETETHEMEDSECTION,
		questType.COMPLETEATROPHYSET, questType.FINDANANIMAL, questType.COMPLETEMEDIUMSECTION,
		questType.COMPLETESUPERHARDSECTION, questType.FINDATROPHY, questType.FINDFOOD,
		questType.COMPLETEEASYSECTION, questType.FINDPEOPLE, questType.USEAHINT,
		questType.COMPLETELEFTCOLUMN, questType.FINDFLIGHT, questType.COMPLETEHARDSECTION,
		questType.COMPLETETHEMEDSECTION, questType.FINDTRANSPORT, questType.COMPLETEATROPHYSET,
		questType.COMPLETETOPROW, questType.COMPLETEMEDIUMSECTION, questType.FINDANANIMAL,
		questType.COMPLETESUPERHARDSECTION, questType.FINDFOOD, questType.FINDATROPHY,
		questType.COMPLETERIGHTCOLUMN, questType.COMPLETEEASYSECTION, questType.FINDPEOPLE,
		questType.COMPLETEHARDSECTION, questType.FINDFLIGHT, questType.USEAHINT,
		questType.COMPLETEBOTTOMROW, questType.FINDTRANSPORT, questType.COMPLETEATROPHYSET,
		questType.COMPLETETHEMEDSECTION, questType.COMPLETEMEDIUMSECTION, questType.FINDANANIMAL,
		questType.COMPLETESUPERHARDSECTION, questType.FINDFOOD, questType.FINDATROPHY,
		questType.COMPLETEHARDSECTION, questType.FINDPEOPLE, questType.FINDFLIGHT,
		questType.COMPLETETHEMEDSECTION, questType.FINDTRANSPORT, questType.COMPLETEATROPHYSET
	};

	private static readonly int[] questRequired =
	{
		1, 1, 1,
		1, 3, 1,
		1, 1, 3,
		1, 3, 1,
		1, 1, 5,
		1, 2, 3,
		1, 3, 2,
		5, 2, 5,
		16, 2, 2,
		10, 2, 2,
		25, 5, 3,
		2, 3, 5,
		16, 10, 3,
		3, 3, 10,
		25, 3, 3,
		20, 10, 5,
		3, 5, 8,
		5, 5, 5,
		30, 5, 5
	};

	private static Quests m_component;

	private int group;
	private bool[] beaten = new bool[3];
	private int[] progress = new int[3];
	// A quest found unbeatable is swapped for "use a hint" once.
	private bool[] swapped = new bool[3];
	private string questProgressInfo = string.Empty;

	public static Quests comp
	{
		get { return m_component; }
	}

	void Awake()
	{
		m_component = this;
		group = PlayerPrefs.GetInt("QuestGroup", 0);
		for (int i = 0; i < 3; i++)
		{
			beaten[i] = PlayerPrefs.GetInt("QuestBeaten" + i, 0) == 1;
			progress[i] = PlayerPrefs.GetInt("QuestProgress" + i, 0);
			swapped[i] = PlayerPrefs.GetInt("QuestSwapped" + i, 0) == 1;
		}
	}

	void OnDestroy()
	{
		m_component = null;
	}

	/// <summary>
	/// Counts an event for every slot waiting on it and queues each slot's progress line. A
	/// completed section (COMPLETETHEMEDSECTION) also counts as a section of its difficulty, as a
	/// find of each tag its picture has, and towards the row and column it lies in. When a quest is
	/// beaten QUEST_BEATEN is queued, and once all three are beaten the next group comes up.
	/// </summary>
	public void EventHappened(questType qt)
	{
		bool anybeaten = CountEvent(qt);
		if (qt == questType.COMPLETETHEMEDSECTION)
		{
			int puzzle = Grid.comp.puzzledoing;
			anybeaten |= CountEvent(questType.COMPLETEEASYSECTION + TextDataCreator.comp.getDifficulty(puzzle));
			if (TextDataCreator.comp.getIsItFlight(puzzle))
			{
				anybeaten |= CountEvent(questType.FINDFLIGHT);
			}
			if (TextDataCreator.comp.getIsItTransport(puzzle))
			{
				anybeaten |= CountEvent(questType.FINDTRANSPORT);
			}
			if (TextDataCreator.comp.getIsItPeople(puzzle))
			{
				anybeaten |= CountEvent(questType.FINDPEOPLE);
			}
			if (TextDataCreator.comp.getIsItAnAnimal(puzzle))
			{
				anybeaten |= CountEvent(questType.FINDANANIMAL);
			}
			if (TextDataCreator.comp.getIsItFood(puzzle))
			{
				anybeaten |= CountEvent(questType.FINDFOOD);
			}
			if (puzzle < 25)
			{
				anybeaten |= CountEvent(questType.COMPLETETOPROW);
			}
			if (puzzle >= 375)
			{
				anybeaten |= CountEvent(questType.COMPLETEBOTTOMROW);
			}
			if (puzzle % 25 == 0)
			{
				anybeaten |= CountEvent(questType.COMPLETELEFTCOLUMN);
			}
			if (puzzle % 25 == 24)
			{
				anybeaten |= CountEvent(questType.COMPLETERIGHTCOLUMN);
			}
		}

		if (anybeaten)
		{
			// The group moves on only after the whole event is counted, so one event never counts
			// towards two groups.
			MoveOnIfGroupBeaten();
			Popup.comp.QueueAPopup(Popup.popupid.QUEST_BEATEN);
		}
		Save();
	}

	/// <summary>
	/// A quest the player paid to skip counts as beaten.
	/// </summary>
	public void skipQuestInSlot(int slot)
	{
		if (group >= numGroups || beaten[slot])
		{
			return;
		}
		BeatSlot(slot);
		MoveOnIfGroupBeaten();
		Save();
	}

	public bool hasPlayerBeatenQuestInSlot(int slot)
	{
		return group < numGroups && beaten[slot];
	}

	/// <summary>
	/// The group the slots are showing; it is 19 once every quest is beaten.
	/// </summary>
	public int findFirstNonCompleteQuestGroup()
	{
		return group;
	}

	/// <summary>
	/// The quest's name. With previousGroup set it names the slot's quest in the group just
	/// finished; withProgress adds the count so far, as in "Find 3 animals 1/3".
	/// </summary>
	public string findNameofValidQuestforSlotNum(int slot, bool withProgress, bool previousGroup)
	{
		int g = previousGroup ? group - 1 : group;
		g = Mathf.Clamp(g, 0, numGroups - 1);
		questType qt = questTypes[g * 3 + slot];
		int required = questRequired[g * 3 + slot];
		if (g == group && swapped[slot])
		{
			qt = questType.USEAHINT;
			required = 1;
		}
		string name = Dravevia.TextHandler.GetString("quest" + qt.ToString().ToLower() + "Mess").Replace("xxxx", string.Empty + required);
		if (withProgress)
		{
			name += " " + Mathf.Min(progress[slot], required) + "/" + required;
		}
		return name;
	}

	/// <summary>
	/// Swaps each open quest of the current group that can no longer be done, as
	/// TextDataCreator.checkValidQuest judges from what is left to do, for "use a hint".
	/// </summary>
	public void ensureCurrentQuestsAreBeatable()
	{
		if (group >= numGroups)
		{
			return;
		}
		for (int i = 0; i < 3; i++)
		{
			if (!beaten[i] && !swapped[i] && !TextDataCreator.comp.checkValidQuest(questTypes[group * 3 + i], questRequired[group * 3 + i] - progress[i], string.Empty))
			{
				swapped[i] = true;
				progress[i] = 0;
			}
		}
		Save();
	}

	/// <summary>
	/// For a row or column quest, sets the slot's progress to the sections of that line already
	/// completed (status 2 or more): the top row is puzzles 0 to 24, the bottom row 375 to 399,
	/// and the columns run 16 puzzles down with a stride of 25 from 0 and from 24.
	/// </summary>
	public void checkIfTopBottomOrSideRow(int slot)
	{
		if (group >= numGroups)
		{
			return;
		}
		int first = 0;
		int step = 1;
		int count = 25;
		switch (QuestTypeInSlot(slot))
		{
			case questType.COMPLETETOPROW:
				break;
			case questType.COMPLETEBOTTOMROW:
				first = 375;
				break;
			case questType.COMPLETELEFTCOLUMN:
				step = 25;
				count = 16;
				break;
			case questType.COMPLETERIGHTCOLUMN:
				first = 24;
				step = 25;
				count = 16;
				break;
			default:
				return;
		}
		int done = 0;
		for (int i = 0; i < count; i++)
		{
			if (PlayerProgress.GetStatusOfThisPuzzle(first + i * step) >= 2)
			{
				done++;
			}
		}
		progress[slot] = done;
		Save();
	}

	/// <summary>
	/// The progress line of the quest counted last, for the banner Popup2 queues.
	/// </summary>
	public string GetQuestProgressInfoString()
	{
		return questProgressInfo;
	}

	private questType QuestTypeInSlot(int slot)
	{
		if (swapped[slot])
		{
			return questType.USEAHINT;
		}
		return questTypes[group * 3 + slot];
	}

	private int RequiredInSlot(int slot)
	{
		if (swapped[slot])
		{
			return 1;
		}
		return questRequired[group * 3 + slot];
	}

	/// <summary>
	/// Adds one to each open slot of this type (a row or column is counted again from the map) and
	/// queues its progress line. Returns whether a slot was beaten.
	/// </summary>
	private bool CountEvent(questType qt)
	{
		bool anybeaten = false;
		if (group >= numGroups)
		{
			return false;
		}
		for (int i = 0; i < 3; i++)
		{
			if (beaten[i] || QuestTypeInSlot(i) != qt)
			{
				continue;
			}
			if (qt >= questType.COMPLETETOPROW && qt <= questType.COMPLETERIGHTCOLUMN)
			{
				checkIfTopBottomOrSideRow(i);
			}
			else
			{
				progress[i]++;
			}
			questProgressInfo = findNameofValidQuestforSlotNum(i, true, false);
			Popup2.comp.QueueAQuestProgress();
			if (progress[i] >= RequiredInSlot(i))
			{
				BeatSlot(i);
				anybeaten = true;
			}
		}
		return anybeaten;
	}

	private void BeatSlot(int slot)
	{
		beaten[slot] = true;
		PlayerProgress.LastQuestBeaten = group * 3 + slot;
		PlayerProgress.SetNumberOfQuestsBeaten(PlayerProgress.GetNumberOfQuestsBeaten() + 1);
	}

	private void MoveOnIfGroupBeaten()
	{
		if (beaten[0] && beaten[1] && beaten[2])
		{
			group++;
			for (int i = 0; i < 3; i++)
			{
				beaten[i] = false;
				progress[i] = 0;
				swapped[i] = false;
			}
		}
	}

	private void Save()
	{
		PlayerPrefs.SetInt("QuestGroup", group);
		for (int i = 0; i < 3; i++)
		{
			PlayerPrefs.SetInt("QuestBeaten" + i, beaten[i] ? 1 : 0);
			PlayerPrefs.SetInt("QuestProgress" + i, progress[i]);
			PlayerPrefs.SetInt("QuestSwapped" + i, swapped[i] ? 1 : 0);
		}
	}
}
