using System;
using UnityEngine;

/// <summary>
/// Loads the puzzle sheet into fixed tables for 400 puzzles, arranged as 16 rows of 25. It also
/// owns a static multiply-with-carry random generator.
/// </summary>
public class TextDataCreator : MonoBehaviour
{
    public struct LayOutRawData
    {
        public int x;

        public int y;

        public int z;
    }

    public struct trophyData
    {
        public int collectionnum;

        public string collectionname;

        public int trophynum;

        public int puzzlenum;

        public int rownum;

        public string word;
    }

    /// <summary>
    /// m_z stays 0 until Start or SetSeed assigns it.
    /// </summary>
    private static uint m_z;

    private static uint m_w = 0u;

    private static TextDataCreator m_component;

    private TextDataCreator.trophyData[] trophydata = new TextDataCreator.trophyData[45];

    private int[] TokenCostPerPuzzle = new int[400];

    private int[] sectionRewards = new int[400];

    private int[] questRewards = new int[20];

    private bool[] isItAnAnimal = new bool[400];

    private bool[] isItFlight = new bool[400];

    private bool[] isItTransport = new bool[400];

    private bool[] isItPeople = new bool[400];

    private bool[] isItFood = new bool[400];

    private int[] numtilesinpuzzle = new int[400];

    /// <summary>
    /// Each puzzle gets 144 tile slots, so 400 × 144 = 57600. Tile n of puzzle p is stored at
    /// p*144+n.
    /// </summary>
    private TextDataCreator.LayOutRawData[] layoutdata = new TextDataCreator.LayOutRawData[57600];

    public static TextDataCreator comp
    {
        get
        {
            return TextDataCreator.m_component;
        }
    }

    private void Awake()
    {
        TextDataCreator.m_component = this;
    }

    private void Start()
    {
        m_w = 521288629u;
        m_z = 362436069u;
    }

    private void Update()
    {
    }

    /// <summary>
    /// Parses each row type by its leading tag. A failed int.TryParse stores 0. A row with fewer
    /// cells than expected throws, and so does a row count beyond the array sizes.
    /// </summary>
    public void setupPuzzles()
    {
        bool flag = false;
        string text = "WBMJ_Puzzle";
        string text2 = Data.instance.GetText(text);
        Dravevia.TextUtils.LineFilter lineFilter = new Dravevia.TextUtils.LineFilter();
        int num = 0;
        int num2 = 0;
        lineFilter.m_StartsWith.m_Require = new string[]
        {
            "TROPHYDATA"
        };
        string[] array = Dravevia.TextUtils.Lines(text2, lineFilter);
        string[] array2 = array;
        for (int i = 0; i < array2.Length; i++)
        {
            string text3 = array2[i];
            string[] array3 = text3.Split(new char[]
            {
                '\t'
            }, StringSplitOptions.RemoveEmptyEntries);
            // Cell 0 holds the tag. Trophies are numbered by row order and must not exceed 45
            // rows.
            flag = int.TryParse(array3[1], out this.trophydata[num2].collectionnum);
            this.trophydata[num2].collectionname = array3[2];
            this.trophydata[num2].trophynum = num2;
            flag = int.TryParse(array3[3], out this.trophydata[num2].puzzlenum);
            flag = int.TryParse(array3[4], out this.trophydata[num2].rownum);
            this.trophydata[num2].word = array3[5];
            num2++;
        }
        num = 0;
        lineFilter.m_StartsWith.m_Require = new string[]
        {
            "TOKENCOST"
        };
        array = Dravevia.TextUtils.Lines(text2, lineFilter);
        string[] array4 = array;
        for (int i = 0; i < array4.Length; i++)
        {
            string text4 = array4[i];
            string[] array5 = text4.Split(new char[]
            {
                '\t'
            }, StringSplitOptions.RemoveEmptyEntries);
            // Each TOKENCOST row holds 25 costs, which is one grid row, so 16 rows fill the 400
            // entries.
            for (int j = 0; j < 25; j++)
            {
                flag = int.TryParse(array5[1 + j], out this.TokenCostPerPuzzle[num]);
                num++;
            }
        }
        num = 0;
        lineFilter.m_StartsWith.m_Require = new string[]
        {
            "SECTIONREWARDS"
        };
        array = Dravevia.TextUtils.Lines(text2, lineFilter);
        string[] array6 = array;
        for (int i = 0; i < array6.Length; i++)
        {
            string text5 = array6[i];
            string[] array7 = text5.Split(new char[]
            {
                '\t'
            }, StringSplitOptions.RemoveEmptyEntries);
            for (int k = 0; k < 25; k++)
            {
                flag = int.TryParse(array7[1 + k], out this.sectionRewards[num]);
                num++;
            }
        }
        lineFilter.m_StartsWith.m_Require = new string[]
        {
            "QUESTREWARDS"
        };
        array = Dravevia.TextUtils.Lines(text2, lineFilter);
        string[] array8 = array;
        for (int i = 0; i < array8.Length; i++)
        {
            string text6 = array8[i];
            string[] array9 = text6.Split(new char[]
            {
                '\t'
            }, StringSplitOptions.RemoveEmptyEntries);
            // Every QUESTREWARDS row writes indices 0 to 19, so only the last row's values remain.
            for (int l = 0; l < 20; l++)
            {
                flag = int.TryParse(array9[1 + l], out this.questRewards[l]);
            }
        }
        num = 0;
        lineFilter.m_StartsWith.m_Require = new string[]
        {
            "PUZZLETAGS"
        };
        array = Dravevia.TextUtils.Lines(text2, lineFilter);
        string[] array10 = array;
        for (int i = 0; i < array10.Length; i++)
        {
            string text7 = array10[i];
            string[] array11 = text7.Split(new char[]
            {
                '\t'
            }, StringSplitOptions.RemoveEmptyEntries);
            this.isItAnAnimal[num] = false;
            this.isItFlight[num] = false;
            this.isItTransport[num] = false;
            this.isItPeople[num] = false;
            this.isItFood[num] = false;
            int m;
            // Cell 1 is skipped. A tag is set only when its cell parses to exactly 1.
            flag = int.TryParse(array11[2], out m);
            if (m == 1)
            {
                this.isItAnAnimal[num] = true;
            }
            flag = int.TryParse(array11[3], out m);
            if (m == 1)
            {
                this.isItFlight[num] = true;
            }
            flag = int.TryParse(array11[4], out m);
            if (m == 1)
            {
                this.isItTransport[num] = true;
            }
            flag = int.TryParse(array11[5], out m);
            if (m == 1)
            {
                this.isItPeople[num] = true;
            }
            flag = int.TryParse(array11[6], out m);
            if (m == 1)
            {
                this.isItFood[num] = true;
            }
            num++;
        }
        int num3 = 0;
        num = 0;
        lineFilter.m_StartsWith.m_Require = new string[]
        {
            "LAYOUTCOORDS"
        };
        array = Dravevia.TextUtils.Lines(text2, lineFilter);
        string[] array12 = array;
        for (int i = 0; i < array12.Length; i++)
        {
            string text8 = array12[i];
            string[] array13 = text8.Split(new char[]
            {
                '\t'
            }, StringSplitOptions.RemoveEmptyEntries);
            // Cell 1 is the tile count and cell 2 is skipped. From cell 3 onward each cell is
            // "x,y,z". The count must not exceed 144, or the tiles spill into the next puzzle's
            // slots.
            flag = int.TryParse(array13[1], out num3);
            this.numtilesinpuzzle[num] = num3;
            for (int n = 0; n < num3; n++)
            {
                string text9 = array13[3 + n];
                string[] array14 = text9.Split(new char[]
                {
                    ','
                }, StringSplitOptions.RemoveEmptyEntries);
                int num4;
                int.TryParse(array14[0], out num4);
                int num5;
                int.TryParse(array14[1], out num5);
                int num6;
                int.TryParse(array14[2], out num6);
                this.layoutdata[num * 144 + n].x = num4;
                this.layoutdata[num * 144 + n].y = num5;
                this.layoutdata[num * 144 + n].z = num6;
            }
            num++;
        }
    }

    public int getNumTilesInPuzzle(int puzzle)
    {
        return this.numtilesinpuzzle[puzzle];
    }

    public int getTileXCoordfromPuzzle(int tile, int puzzle)
    {
        return this.layoutdata[puzzle * 144 + tile].x;
    }

    public int getTileYCoordfromPuzzle(int tile, int puzzle)
    {
        return this.layoutdata[puzzle * 144 + tile].y;
    }

    public int getTileZCoordfromPuzzle(int tile, int puzzle)
    {
        return this.layoutdata[puzzle * 144 + tile].z;
    }

    public bool getIsItFlight(int puzzle)
    {
        return this.isItFlight[puzzle];
    }

    public bool getIsItTransport(int puzzle)
    {
        return this.isItTransport[puzzle];
    }

    public bool getIsItAnAnimal(int puzzle)
    {
        return this.isItAnAnimal[puzzle];
    }

    public bool getIsItPeople(int puzzle)
    {
        return this.isItPeople[puzzle];
    }

    public bool getIsItFood(int puzzle)
    {
        return this.isItFood[puzzle];
    }

    public string getTrophyWord(int wordNum)
    {
        return Dravevia.TextHandler.GetString(this.trophydata[wordNum].word);
    }

    /// <summary>
    /// Returns the trophy index whose puzzle number matches place, or -1 if none matches. The first
    /// match wins.
    /// </summary>
    public int IsSquareaTrophySquare(int place)
    {
        for (int i = 0; i < 45; i++)
        {
            if (this.trophydata[i].puzzlenum == place)
            {
                return i;
            }
        }
        return -1;
    }

    public string GetTrophyCollectionName(int tNum)
    {
        // Trophies come in sets of three. For example, tNum 5 gives 5/3+1 = 2, which builds
        // "PCtrophyset2Mess".
        string key = "PCtrophyset" + (tNum / 3 + 1) + "Mess";
        return Dravevia.TextHandler.GetString(key);
    }

    public int getDifficulty(int puzzle)
    {
        int num = this.numtilesinpuzzle[puzzle];
        // Below 72 tiles gives 0, from 72 to 143 gives 1, and 144 gives 2.
        if (num < 72)
        {
            return 0;
        }
        if (num < 144)
        {
            return 1;
        }
        return 2;
    }

    public string getPuzzleNameString(int puzzle)
    {
        // Column becomes a letter and row becomes a 1-based number. For example, puzzle 27 gives
        // column 2 ('C') and row 1, which builds "MJC2Mess".
        int num = puzzle % 25;
        int num2 = puzzle / 25;
        char c = (char)num;
        string key = "MJ" + (char)(c + 'A') + (num2 + 1) + "Mess";
        return Dravevia.TextHandler.GetString(key);
    }

    public int getTokenCost(int puzzle)
    {
        // A puzzle with status 2 costs the timed-challenge price instead of its table cost.
        if (PlayerProgress.GetStatusOfThisPuzzle(puzzle) == 2)
        {
            return PlayerProgress.getcostpertimedchallenge();
        }
        return this.TokenCostPerPuzzle[puzzle];
    }

    public int getInitialTokenCost(int puzzle)
    {
        return this.TokenCostPerPuzzle[puzzle];
    }

    public int getSectionReward(int puzzle)
    {
        if (Popup.comp.oldpuzzlestate >= 2)
        {
            return Titles.comp.getReplayReward();
        }
        // Sheet values below 10 are scaled by ten, so 4 becomes 40. Values of 10 or more are used
        // unchanged.
        if (this.sectionRewards[puzzle] < 10)
        {
            return this.sectionRewards[puzzle] * 10;
        }
        return this.sectionRewards[puzzle];
    }

    public int getQuestReward(int questGroup)
    {
        if (this.questRewards[questGroup] < 10)
        {
            return this.questRewards[questGroup] * 10;
        }
        return this.questRewards[questGroup];
    }

    /// <summary>
    /// Returns false only when the player can no longer satisfy the quest. Any type not listed here
    /// is always valid.
    /// </summary>
    public bool checkValidQuest(Quests.questType qt, int required, string subtype)
    {
        switch (qt)
        {
            case Quests.questType.COMPLETETHEMEDSECTION:
            case Quests.questType.COMPLETEEASYSECTION:
            case Quests.questType.COMPLETEMEDIUMSECTION:
            case Quests.questType.COMPLETEHARDSECTION:
            case Quests.questType.COMPLETESUPERHARDSECTION:
            case Quests.questType.FINDFLIGHT:
            case Quests.questType.FINDTRANSPORT:
            case Quests.questType.FINDPEOPLE:
            case Quests.questType.FINDANANIMAL:
            case Quests.questType.FINDFOOD:
            {
                int num = 400 - PlayerProgress.GetNumberOfSectionsCompleted();
                if (num < required)
                {
                    return false;
                }
                break;
            }
            case Quests.questType.FINDATROPHY:
            {
                int num = 45 - PlayerProgress.GetNumberOfTrophiesOwned();
                if (num < required)
                {
                    return false;
                }
                break;
            }
            case Quests.questType.COMPLETEATROPHYSET:
            {
                int num = 0;
                // Counts trophy sets that still have at least one unowned trophy. There are 15
                // sets of 3.
                for (int i = 0; i < 15; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (PlayerProgress.GetDoesPlayerOwnTrophy(i * 3 + j) != 1)
                        {
                            num++;
                            break;
                        }
                    }
                }
                if (num < required)
                {
                    return false;
                }
                break;
            }
            case Quests.questType.COMPLETETOPROW:
            {
                int num = 0;
                // The top row is puzzles 0 to 24 and the bottom row is 375 to 399. A line is
                // invalid only once all its puzzles have status 2 or higher.
                for (int i = 0; i < 25; i++)
                {
                    if (PlayerProgress.GetStatusOfThisPuzzle(i) >= 2)
                    {
                        num++;
                    }
                }
                if (num == 25)
                {
                    return false;
                }
                break;
            }
            case Quests.questType.COMPLETEBOTTOMROW:
            {
                int num = 0;
                for (int k = 375; k < 400; k++)
                {
                    if (PlayerProgress.GetStatusOfThisPuzzle(k) >= 2)
                    {
                        num++;
                    }
                }
                if (num == 25)
                {
                    return false;
                }
                break;
            }
            case Quests.questType.COMPLETELEFTCOLUMN:
            {
                int num = 0;
                // A column has 16 puzzles with a stride of 25. The left column starts at 0 and the
                // right column at 24.
                for (int i = 0; i < 16; i++)
                {
                    if (PlayerProgress.GetStatusOfThisPuzzle(i * 25) >= 2)
                    {
                        num++;
                    }
                }
                if (num == 16)
                {
                    return false;
                }
                break;
            }
            case Quests.questType.COMPLETERIGHTCOLUMN:
            {
                int num = 0;
                for (int i = 0; i < 16; i++)
                {
                    if (PlayerProgress.GetStatusOfThisPuzzle(i * 25 + 24) >= 2)
                    {
                        num++;
                    }
                }
                if (num == 16)
                {
                    return false;
                }
                break;
            }
        }
        return true;
    }

    public static void SetSeed(uint u, uint v)
    {
        // A zero argument leaves that half of the state unchanged, because a zero state would keep
        // producing zero.
        if (u != 0u)
        {
            TextDataCreator.m_w = u;
        }
        if (v != 0u)
        {
            TextDataCreator.m_z = v;
        }
    }

    public static void SetSeed(uint u)
    {
        TextDataCreator.m_w = u;
    }

    public static double GetUniform()
    {
        uint uint2 = TextDataCreator.GetUint();
        // Adding 1 before scaling keeps the result above 0 and below 1.
        return ((double)uint2 + 1.0) * 2.328306435454494E-10;
    }

    public static int GetIntRandomRange(int start, int end)
    {
        // The result is usually in [start, end). Float rounding near 1 can still yield end.
        float uniform = (float)TextDataCreator.GetUniform();
        return (int)((float)start + (float)(end - start) * uniform);
    }

    private static uint GetUint()
    {
        // Each 16-bit half multiplies its low bits and adds the carried high bits. The result
        // combines the two halves.
        TextDataCreator.m_z = 36969u * (TextDataCreator.m_z & 65535u) + (TextDataCreator.m_z >> 16);
        TextDataCreator.m_w = 18000u * (TextDataCreator.m_w & 65535u) + (TextDataCreator.m_w >> 16);
        return (TextDataCreator.m_z << 16) + TextDataCreator.m_w;
    }
}
