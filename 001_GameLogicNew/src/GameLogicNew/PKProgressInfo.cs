/*
 * Tracks the current PK mode, theme and turn IDs and writes each change to local storage under
 * "CurModelID", "CurThemeID" and "CurTurnID". A setter writes only when the value changes and
 * BeInInit is false, so the constructor and LoadLocalArchive set values without writing them back.
 * A value of -1 means no run is in progress. When any loaded value is -1, SetFinish sets IsFinish
 * and stores -1 for all three.
 */
namespace GameLogicNew
{
    public class PKProgressInfo
    {
        private int curModelID;

        /// <summary>
        /// 当前主题ID
        /// </summary>
        private int curThemeID;

        /// <summary>
        /// 当前进度ID
        /// </summary>
        private int curTurnID;

        /// <summary>
        /// Starts true so that no setter writes while the object is being built; the constructor
        /// clears it at the end.
        /// </summary>
        private bool beInInit = true;
        private bool isFinish;

        /// <summary>
        /// The fields start at 0, so the default -1 values differ and are assigned, but nothing is
        /// stored while BeInInit is true.
        /// </summary>
        public PKProgressInfo(int _modelID = -1, int _themeID = -1, int _turnID = -1)
        {
            BeInInit = true;
            IsFinish = false;
            CurModelID = _modelID;
            CurThemeID = _themeID;
            CurTurnID = _turnID;
            BeInInit = false;
        }


        /// <summary>
        /// 当前模式ID
        /// </summary>
        public int CurModelID
        {
            get
            {
                return curModelID;
            }
            set
            {
                // An unchanged value skips the write, so repeated assignments do not touch
                // storage.
                if (curModelID != value)
                {
                    curModelID = value;
                    if (!BeInInit)
                    {
                        LocalInfoLogic.m_pIns.SetInt("CurModelID", value);
                    }
                }
            }
        }

        public int CurThemeID
        {
            get
            {
                return curThemeID;
            }
            set
            {
                if (curThemeID != value)
                {
                    curThemeID = value;
                    if (!BeInInit)
                    {
                        LocalInfoLogic.m_pIns.SetInt("CurThemeID", value);
                    }
                }
            }
        }

        public int CurTurnID
        {
            get
            {
                return curTurnID;
            }
            set
            {
                if (curTurnID != value)
                {
                    curTurnID = value;
                    if (!BeInInit)
                    {
                        LocalInfoLogic.m_pIns.SetInt("CurTurnID", value);
                    }
                }
            }
        }

        public bool BeInInit
        {
            get
            {
                return beInInit;
            }
            private set
            {
                beInInit = value;
            }
        }

        public bool IsFinish
        {
            get
            {
                return isFinish;
            }
            private set
            {
                isFinish = value;
            }
        }

        /// <summary>
        /// Example: saved mode 2, theme 1 and no turn key. The turn loads as -1, so SetFinish runs.
        /// It writes -1 for mode and theme, and the turn needs no write because it is already -1.
        /// </summary>
        public void LoadLocalArchive()
        {
            BeInInit = true;
            CurModelID = LocalInfoLogic.m_pIns.GetInt("CurModelID", -1);
            CurThemeID = LocalInfoLogic.m_pIns.GetInt("CurThemeID", -1);
            CurTurnID = LocalInfoLogic.m_pIns.GetInt("CurTurnID", -1);
            BeInInit = false;
            if (CurModelID == -1 || CurThemeID == -1 || CurTurnID == -1)
            {
                SetFinish();
            }
        }

        /// <summary>
        /// Sets the IDs while BeInInit is false, so every ID that changes to -1 is written to
        /// storage.
        /// </summary>
        public void SetFinish()
        {
            IsFinish = true;
            CurTurnID = -1;
            CurThemeID = -1;
            CurModelID = -1;
        }
    }
}
