/// <summary>
/// Members of dbFunctionsWithTransactions that only the main modules (mainRec, mainSplit3,
/// mainSplit4) use and no file held.
/// </summary>
public static partial class dbFunctionsWithTransactions
{
    public abstract partial class ctsFromFolders
    {
        public bool IsNonCiSonoCartelleAperte => this is _NonCiSonoCartelleAperte;

        public bool IsCiSonoSoloCartelleAperte => this is CiSonoSoloCartelleAperte;
    }

    public partial class createTabbleRes
    {
        public static class Tags
        {
            public const int CtrUtenteTargetNonTrovatoInOrganiz = 0;
            public const int CtrVoleviCrearePerAltriMaNonSeiSuperv = 1;
            public const int CtrNonHaiPermessiDiCreareTabble = 2;
            public const int CtrEsisteGiaTag = 3;
            public const int CtrEsisteGiaFshortcut = 4;
            public const int CtrEsisteGiaExt = 5;
            public const int CtrOk = 6;
        }
    }
}
