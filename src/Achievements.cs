/*
 * Loads a table of achievement definitions from a tab-separated text file, then measures the
 * player's progress against it. setupAchievements must run first, because it fills the
 * achievements array that getAchievementPerCent and seeIfAchievement both read.
 * getAchievementPerCent writes one percentage per entry into the shared static achievementPerCent
 * array. seeIfAchievement marks newly met entries as won through PlayerProgress and queues a popup
 * for each. Both passes walk only the first 10 entries, and an entry's index is also the id passed
 * to PlayerProgress.
 */
using UnityEngine;
using Dravevia;

public class Achievements : MonoBehaviour
{
	public static Achievements comp
	{
		get
		{
			return m_component;
		}
	}

	public enum achievementType
	{
		INVALIDTYPE,
		COMPLETEXSECTIONS,
		COMPLETEXEASYSECTIONS,
		COMPLETEXMEDIUMSECTIONS,
		COMPLETEXHARDSECTIONS,
		SPECIFICPUZZLE,
	};

	public struct achievementData
	{
		public Achievements.achievementType type;
		public string title;
		public string task1;
		public string task2;
		public string word;
		public int num;
	};
	
	/// <summary>
	/// Sized for 20 definitions, and setupAchievements fills one slot per data line in file order,
	/// so the file must supply no more than 20 such lines.
	/// </summary>
	public achievementData[] achievements = new achievementData[20];
	
	/// <summary>
	/// Static, so the percentages from the latest getAchievementPerCent call can be read through
	/// the class without an instance.
	/// </summary>
	public static int[] achievementPerCent = new int[10];

	private static Achievements m_component = null;
	private string questinfostring;
	/// <summary>
	/// Index of the last entry awarded by the latest seeIfAchievement pass; it is reset to 0 at the
	/// start of each pass, so 0 means either entry 0 or nothing won.
	/// </summary>
	public int whichAchievement;

	void Awake ()
	{
		// The last Achievements to run Awake is the one that comp returns.
		m_component = this;
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void setupAchievements()
	{
		bool success = false;

		string filename = "WBMJ_Achievements";
		string filetext = Data.instance.GetText(filename);
		
		Dravevia.TextUtils.LineFilter lf = new TextUtils.LineFilter();
		// The filter is given the prefix #, and each line it returns is treated as one achievement
		// row.
		lf.m_StartsWith.m_Require = new string[]{"#"};
		string[] lines = Dravevia.TextUtils.Lines(filetext, lf);
		
		int count = 0;
		foreach (string line in lines)
		{
			// RemoveEmptyEntries drops blank cells, so a blank column shifts later fields left;
			// columns 1 to 6 are read as type, title, task1, task2, word and num.
			string[] params1 = line.Split(new char[]{'\t'}, System.StringSplitOptions.RemoveEmptyEntries);
			
			Achievements.achievementType t = Achievements.achievementType.INVALIDTYPE;
			
			// An unrecognised type name leaves the entry as INVALIDTYPE, which neither progress
			// pass counts.
			switch (params1[1])
			{
			case "COMPLETEXSECTIONS":
				t = Achievements.achievementType.COMPLETEXSECTIONS;
				break;
			case "COMPLETEXEASYSECTIONS":
				t = Achievements.achievementType.COMPLETEXEASYSECTIONS;
				break;
			case "COMPLETEXMEDIUMSECTIONS":
				t = Achievements.achievementType.COMPLETEXMEDIUMSECTIONS;
				break;
			case "COMPLETEXHARDSECTIONS":
				t = Achievements.achievementType.COMPLETEXHARDSECTIONS;
				break;
			case "SPECIFICPUZZLE":
				t = Achievements.achievementType.SPECIFICPUZZLE;
				break;
			}
			
			achievements[count].type = t;
			achievements[count].title = params1[2];
			achievements[count].task1 = params1[3];
			achievements[count].task2 = params1[4];
			achievements[count].word = params1[5];
			// If the number does not parse, TryParse leaves num at 0.
			success = int.TryParse(params1[6], out achievements[count].num);
			
			count++;
		}		      
	}

	

	public void getAchievementPerCent()
	{
		// Every branch increments i once per pass of j, so i always equals j and each percentage
		// lines up with its achievement.
		int i=0;
		for (int j =0; j<10; j++)
		{
			achievementPerCent[j] = 0;
			switch (achievements[i].type)
			{
				case Achievements.achievementType.COMPLETEXSECTIONS:
				int num = PlayerProgress.GetNumberOfSectionsCompleted();
				int of = achievements[i].num;
				// Integer division rounds down, so 7 sections done out of 20 gives 100 * 7 / 20 =
				// 35.
				achievementPerCent[j] = 100 * num / of;
				i++;
				break;

				case Achievements.achievementType.COMPLETEXEASYSECTIONS:
				num = PlayerProgress.GetNumberOfEasySectionsCompleted();
				of = achievements[i].num;
				achievementPerCent[j] = 100 * num / of;
				i++;
				break;

				case Achievements.achievementType.COMPLETEXMEDIUMSECTIONS:
				num = PlayerProgress.GetNumberOfMediumSectionsCompleted();
				of = achievements[i].num;
				achievementPerCent[j] = 100 * num / of;
				i++;
				break;

				case Achievements.achievementType.COMPLETEXHARDSECTIONS:
				num = PlayerProgress.GetNumberOfHardSectionsCompleted();
				of = achievements[i].num;
				achievementPerCent[j] = 100 * num / of;
				i++;
				break;

				case Achievements.achievementType.SPECIFICPUZZLE:
				// A puzzle achievement has no partial progress: it is 100 once won, otherwise the
				// 0 set above.
				int success = PlayerProgress.GetAchievementWon(i);
				if (success != 0) 
				{
					achievementPerCent[j] = 100;
				}
				i++;
				break;
				
				default:
				i++;
				break;
			}
			
			// Counts past the target would go over 100 (30 of 20 gives 150), so the value is
			// capped.
			if (achievementPerCent[j] > 100)
			{
				achievementPerCent[j] = 100;
			}
		}
	}
	
	public void seeIfAchievement()
	{
		int i=0;
		whichAchievement = 0;
		
		for (int j =0; j<10; j++)
		{
			switch (achievements[i].type)
			{
				case Achievements.achievementType.COMPLETEXSECTIONS:
				// Entries already marked won are skipped, so the flag is set and a popup queued
				// only when the threshold is first crossed.
				if (PlayerProgress.GetAchievementWon(i) == 0)
				{
					// The threshold is inclusive: with num 10, the tenth completed section wins
					// it.
					if (PlayerProgress.GetNumberOfSectionsCompleted() >= achievements[i].num)
					{
						PlayerProgress.SetAchievementWon(i);
						whichAchievement = i;
						Popup.comp.QueueAPopup(Popup.popupid.ACHIEVEMENT_X_SECTIONS_FOUND);
					}
				}
				     
				i++;
				break;

				case Achievements.achievementType.COMPLETEXEASYSECTIONS:
				if (PlayerProgress.GetAchievementWon(i) == 0)
				{
					if (PlayerProgress.GetNumberOfEasySectionsCompleted() >= achievements[i].num)
					{
						PlayerProgress.SetAchievementWon(i);
						whichAchievement = i;
						Popup.comp.QueueAPopup(Popup.popupid.ACHIEVEMENT_X_SECTIONS_FOUND);
					}
				} 
				i++;
				break;

				case Achievements.achievementType.COMPLETEXMEDIUMSECTIONS:
				if (PlayerProgress.GetAchievementWon(i) == 0)
				{
					if (PlayerProgress.GetNumberOfMediumSectionsCompleted() >= achievements[i].num)
					{
						PlayerProgress.SetAchievementWon(i);
						whichAchievement = i;
						Popup.comp.QueueAPopup(Popup.popupid.ACHIEVEMENT_X_SECTIONS_FOUND);
					}
				}
				
				i++;
				break;

				case Achievements.achievementType.COMPLETEXHARDSECTIONS:
				if (PlayerProgress.GetAchievementWon(i) == 0)
				{
					if (PlayerProgress.GetNumberOfHardSectionsCompleted() >= achievements[i].num)
					{
						PlayerProgress.SetAchievementWon(i);
						whichAchievement = i;
						Popup.comp.QueueAPopup(Popup.popupid.ACHIEVEMENT_X_SECTIONS_FOUND);
					}
				}
				
				i++;
				break;

				case Achievements.achievementType.SPECIFICPUZZLE:
				if (PlayerProgress.GetAchievementWon(i) == 0)
				{
					// Met only when the first entry of Grid.comp.validGrids equals num, so for
					// this type num holds a grid number rather than a count.
					if (Grid.comp.validGrids[0] == achievements[i].num)
					{
						PlayerProgress.SetAchievementWon(i);
						whichAchievement = i;
						Popup.comp.QueueAPopup(Popup.popupid.ACHIEVEMENT_SPECIFICPUZZLE);
					}
				}
				
				i++;
				break;
			}
		}
	}
}
