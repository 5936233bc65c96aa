/*
 * Parses the "WBMJ_Puzzle" sheet into per-puzzle tables, answers game queries against them, and
 * supplies a shared pseudo-random generator. setupPuzzles picks rows by their first-cell prefix
 * and fills fixed arrays for 400 puzzles laid out as 25 columns by 16 rows, 45 trophies in sets of
 * three, and up to 144 tiles per puzzle. The getters index those arrays directly, and the text
 * getters turn stored keys into display strings through TextHandler.GetString. The random state is
 * static and seeded in Start.
 */
using System;
using UnityEngine;

public class TextDataCreator : MonoBehaviour
{
    /// <summary>
    /// Coordinates of one tile in a puzzle layout, read from an "x,y,z" cell.
    /// </summary>
    public struct LayOutRawData
    {
        public int x;

        public int y;

        public int z;
    }

    /// <summary>
    /// One TROPHYDATA row; trophynum is the row's position among those rows.
    /// </summary>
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
    /// Generator state; both halves are static, so every caller shares one sequence.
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
    /// 400 puzzles times 144 tile slots; tile n of puzzle p sits at p * 144 + n.
    /// </summary>
    private TextDataCreator.LayOutRawData[] layoutdata = new TextDataCreator.LayOutRawData[57600];

    /// <summary>
    /// Set in Awake, so it returns the most recently awoken instance.
    /// </summary>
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

    /// <summary>
    /// Fixed seeds set at Start; a SetSeed call made before this runs is overwritten.
    /// </summary>
    private void Start()
    {
        m_w = 521288629u;
        m_z = 362436069u;
    }

    private void Update()
    {
    }

    /// <summary>
    /// Must run before the getters, since until then every table holds zeros and null words.
    /// TryParse stores 0 for an unparsable cell. Cells are split with empty entries removed, so a
    /// blank cell shifts the later columns.
    /// </summary>
    public void setupPuzzles()
    {
        string sheet = Data.instance.GetText("WBMJ_Puzzle");
        Dravevia.TextUtils.LineFilter lineFilter = new Dravevia.TextUtils.LineFilter();
        int puzzle = 0;
        int trophy = 0;
        lineFilter.m_StartsWith.m_Require = new string[]
        {
            "TROPHYDATA"
        };
        string[] lines = Dravevia.TextUtils.Lines(sheet, lineFilter);
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i];
            string[] cells = line.Split(new char[]
            {
                '\t'
            }, StringSplitOptions.RemoveEmptyEntries);
            // Cells 1 to 5 hold collection number, collection name, puzzle number, row number and
            // word key, in that order.
            int.TryParse(cells[1], out this.trophydata[trophy].collectionnum);
            this.trophydata[trophy].collectionname = cells[2];
            this.trophydata[trophy].trophynum = trophy;
            int.TryParse(cells[3], out this.trophydata[trophy].puzzlenum);
            int.TryParse(cells[4], out this.trophydata[trophy].rownum);
            this.trophydata[trophy].word = cells[5];
            trophy++;
        }
        puzzle = 0;
        lineFilter.m_StartsWith.m_Require = new string[]
        {
            "TOKENCOST"
        };
        lines = Dravevia.TextUtils.Lines(sheet, lineFilter);
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i];
            string[] cells = line.Split(new char[]
            {
                '\t'
            }, StringSplitOptions.RemoveEmptyEntries);
            // Each row holds 25 costs, and rows fill puzzles one after another, so the second row
            // covers puzzles 25 to 49.
            for (int j = 0; j < 25; j++)
            {
                int.TryParse(cells[1 + j], out this.TokenCostPerPuzzle[puzzle]);
                puzzle++;
            }
        }
        puzzle = 0;
        lineFilter.m_StartsWith.m_Require = new string[]
        {
            "SECTIONREWARDS"
        };
        lines = Dravevia.TextUtils.Lines(sheet, lineFilter);
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i];
            string[] cells = line.Split(new char[]
            {
                '\t'
            }, StringSplitOptions.RemoveEmptyEntries);
            for (int k = 0; k < 25; k++)
            {
                int.TryParse(cells[1 + k], out this.sectionRewards[puzzle]);
                puzzle++;
            }
        }
        lineFilter.m_StartsWith.m_Require = new string[]
        {
            "QUESTREWARDS"
        };
        lines = Dravevia.TextUtils.Lines(sheet, lineFilter);
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i];
            string[] cells = line.Split(new char[]
            {
                '\t'
            }, StringSplitOptions.RemoveEmptyEntries);
            // Every row writes quest groups 0 to 19, so a later row overwrites an earlier one.
            for (int l = 0; l < 20; l++)
            {
                int.TryParse(cells[1 + l], out this.questRewards[l]);
            }
        }
        puzzle = 0;
        lineFilter.m_StartsWith.m_Require = new string[]
        {
            "PUZZLETAGS"
        };
        lines = Dravevia.TextUtils.Lines(sheet, lineFilter);
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i];
            string[] cells = line.Split(new char[]
            {
                '\t'
            }, StringSplitOptions.RemoveEmptyEntries);
            // One row per puzzle, in order. Cell 1 is not read; cells 2 to 6 flag animal, flight,
            // transport, people and food, each set only when the cell parses to exactly 1.
            this.isItAnAnimal[puzzle] = false;
            this.isItFlight[puzzle] = false;
            this.isItTransport[puzzle] = false;
            this.isItPeople[puzzle] = false;
            this.isItFood[puzzle] = false;
            int tag;
            int.TryParse(cells[2], out tag);
            if (tag == 1)
            {
                this.isItAnAnimal[puzzle] = true;
            }
            int.TryParse(cells[3], out tag);
            if (tag == 1)
            {
                this.isItFlight[puzzle] = true;
            }
            int.TryParse(cells[4], out tag);
            if (tag == 1)
            {
                this.isItTransport[puzzle] = true;
            }
            int.TryParse(cells[5], out tag);
            if (tag == 1)
            {
                this.isItPeople[puzzle] = true;
            }
            int.TryParse(cells[6], out tag);
            if (tag == 1)
            {
                this.isItFood[puzzle] = true;
            }
            puzzle++;
        }
        int tileCount = 0;
        puzzle = 0;
        lineFilter.m_StartsWith.m_Require = new string[]
        {
            "LAYOUTCOORDS"
        };
        lines = Dravevia.TextUtils.Lines(sheet, lineFilter);
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i];
            string[] cells = line.Split(new char[]
            {
                '\t'
            }, StringSplitOptions.RemoveEmptyEntries);
            // Cell 1 gives the tile count; cell 2 is skipped, so tile coordinates start at cell 3.
            int.TryParse(cells[1], out tileCount);
            this.numtilesinpuzzle[puzzle] = tileCount;
            for (int n = 0; n < tileCount; n++)
            {
                string coords = cells[3 + n];
                string[] xyz = coords.Split(new char[]
                {
                    ','
                }, StringSplitOptions.RemoveEmptyEntries);
                int x;
                int.TryParse(xyz[0], out x);
                int y;
                int.TryParse(xyz[1], out y);
                int z;
                int.TryParse(xyz[2], out z);
                this.layoutdata[puzzle * 144 + n].x = x;
                this.layoutdata[puzzle * 144 + n].y = y;
                this.layoutdata[puzzle * 144 + n].z = z;
            }
            puzzle++;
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

    /// <summary>
    /// Looks up the stored word key as localized text; an unloaded key yields "@@@@".
    /// </summary>
    public string getTrophyWord(int wordNum)
    {
        return Dravevia.TextHandler.GetString(this.trophydata[wordNum].word);
    }

    /// <summary>
    /// Returns the index of the first trophy placed on the given puzzle, or -1 when there is none.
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

    /// <summary>
    /// Trophies come in sets of three, so tNum 7 reads "PCtrophyset3Mess".
    /// </summary>
    public string GetTrophyCollectionName(int tNum)
    {
        string key = "PCtrophyset" + (tNum / 3 + 1) + "Mess";
        return Dravevia.TextHandler.GetString(key);
    }

    /// <summary>
    /// Bands by tile count: below 72 is 0, below 144 is 1, otherwise 2; e.g. 100 tiles gives 1.
    /// </summary>
    public int getDifficulty(int puzzle)
    {
        int tileCount = this.numtilesinpuzzle[puzzle];
        if (tileCount < 72)
        {
            return 0;
        }
        if (tileCount < 144)
        {
            return 1;
        }
        return 2;
    }

    /// <summary>
    /// Builds the key from a column letter and a 1-based row: puzzle 27 is column 2, row 1, so the
    /// key is "MJC2Mess".
    /// </summary>
    public string getPuzzleNameString(int puzzle)
    {
        int column = puzzle % 25;
        int row = puzzle / 25;
        char c = (char)column;
        string key = "MJ" + (char)(c + 'A') + (row + 1) + "Mess";
        return Dravevia.TextHandler.GetString(key);
    }

    /// <summary>
    /// A puzzle whose status is 2 costs the timed-challenge price instead of its sheet cost;
    /// getInitialTokenCost always returns the sheet cost.
    /// </summary>
    public int getTokenCost(int puzzle)
    {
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

    /// <summary>
    /// When Popup's oldpuzzlestate is 2 or more, the replay reward is used instead. Sheet values
    /// under 10 are multiplied by 10, so 5 pays 50 and 25 pays 25.
    /// </summary>
    public int getSectionReward(int puzzle)
    {
        if (Popup.comp.oldpuzzlestate >= 2)
        {
            return Titles.comp.getReplayReward();
        }
        if (this.sectionRewards[puzzle] < 10)
        {
            return this.sectionRewards[puzzle] * 10;
        }
        return this.sectionRewards[puzzle];
    }

    /// <summary>
    /// Same scaling as section rewards: values under 10 are multiplied by 10.
    /// </summary>
    public int getQuestReward(int questGroup)
    {
        if (this.questRewards[questGroup] < 10)
        {
            return this.questRewards[questGroup] * 10;
        }
        return this.questRewards[questGroup];
    }

    /// <summary>
    /// Returns false when progress leaves too few targets for the quest, and true otherwise; quest
    /// types not listed are always valid.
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
                // Example: with 398 of 400 sections done, remaining is 2, so a quest requiring 3
                // is invalid.
                int remaining = 400 - PlayerProgress.GetNumberOfSectionsCompleted();
                if (remaining < required)
                {
                    return false;
                }
                break;
            }
            case Quests.questType.FINDATROPHY:
            {
                int remaining = 45 - PlayerProgress.GetNumberOfTrophiesOwned();
                if (remaining < required)
                {
                    return false;
                }
                break;
            }
            case Quests.questType.COMPLETEATROPHYSET:
            {
                // Counts sets of three with at least one trophy not owned; the inner break keeps a
                // set from being counted twice.
                int unfinishedSets = 0;
                for (int i = 0; i < 15; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (PlayerProgress.GetDoesPlayerOwnTrophy(i * 3 + j) != 1)
                        {
                            unfinishedSets++;
                            break;
                        }
                    }
                }
                if (unfinishedSets < required)
                {
                    return false;
                }
                break;
            }
            // Row and column quests are invalid only when that whole line already has status 2 or
            // more. The top row is puzzles 0-24 and the bottom row 375-399; the left column is
            // every 25th puzzle from 0 and the right column every 25th from 24.
            case Quests.questType.COMPLETETOPROW:
            {
                int completed = 0;
                for (int i = 0; i < 25; i++)
                {
                    if (PlayerProgress.GetStatusOfThisPuzzle(i) >= 2)
                    {
                        completed++;
                    }
                }
                if (completed == 25)
                {
                    return false;
                }
                break;
            }
            case Quests.questType.COMPLETEBOTTOMROW:
            {
                int completed = 0;
                for (int k = 375; k < 400; k++)
                {
                    if (PlayerProgress.GetStatusOfThisPuzzle(k) >= 2)
                    {
                        completed++;
                    }
                }
                if (completed == 25)
                {
                    return false;
                }
                break;
            }
            case Quests.questType.COMPLETELEFTCOLUMN:
            {
                int completed = 0;
                for (int i = 0; i < 16; i++)
                {
                    if (PlayerProgress.GetStatusOfThisPuzzle(i * 25) >= 2)
                    {
                        completed++;
                    }
                }
                if (completed == 16)
                {
                    return false;
                }
                break;
            }
            case Quests.questType.COMPLETERIGHTCOLUMN:
            {
                int completed = 0;
                for (int i = 0; i < 16; i++)
                {
                    if (PlayerProgress.GetStatusOfThisPuzzle(i * 25 + 24) >= 2)
                    {
                        completed++;
                    }
                }
                if (completed == 16)
                {
                    return false;
                }
                break;
            }
        }
        return true;
    }

    /// <summary>
    /// A zero argument leaves that half of the state unchanged.
    /// </summary>
    public static void SetSeed(uint u, uint v)
    {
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

    /// <summary>
    /// Adding one keeps the result above zero, and the scale factor keeps it below 1 even for the
    /// largest GetUint value.
    /// </summary>
    public static double GetUniform()
    {
        return ((double)TextDataCreator.GetUint() + 1.0) * 2.328306435454494E-10;
    }

    /// <summary>
    /// Scales the uniform value onto the range and truncates toward zero; e.g. start 0, end 10 and
    /// a value of 0.37 give 3.
    /// </summary>
    public static int GetIntRandomRange(int start, int end)
    {
        float uniform = (float)TextDataCreator.GetUniform();
        return (int)((float)start + (float)(end - start) * uniform);
    }

    /// <summary>
    /// Combines two 16-bit multiply-with-carry generators, each taking its low 16 bits as the
    /// multiplicand and its high 16 bits as the carry. The z half is shifted into the upper bits
    /// and added to w, and uint arithmetic wraps on overflow.
    /// </summary>
    private static uint GetUint()
    {
        TextDataCreator.m_z = 36969u * (TextDataCreator.m_z & 65535u) + (TextDataCreator.m_z >> 16);
        TextDataCreator.m_w = 18000u * (TextDataCreator.m_w & 65535u) + (TextDataCreator.m_w >> 16);
        return (TextDataCreator.m_z << 16) + TextDataCreator.m_w;
    }
}
