namespace LanvoTra
{
    /// <summary>Settings kept on the device between runs.</summary>
    public class LocalSave
    {
        private const string ByPassTestPowerKey = "IsByPassTestPower";

        private static LocalSave instance = null;
        public static LocalSave Instance
        {
            get
            {
                if (instance == null)
                    instance = new LocalSave();
                return instance;
            }
        }

        /// <summary>Set on test devices to list every game server, the excluded ones too; off unless saved as 1.</summary>
        public bool getIsByPassTestPower()
        {
            return UnityEngine.PlayerPrefs.GetInt(ByPassTestPowerKey, 0) == 1;
        }
    }
}
