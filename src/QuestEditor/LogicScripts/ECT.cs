namespace QuestEditor.LogicScripts
{
    /// <summary>
    /// Quest attribute constants; EMode is the play mode a music goal asks for (0 is any).
    /// </summary>
    public class ECT
    {
        public class QAT
        {
            public enum EMode
            {
                AUTO = 1,
                ASYNCHRO = 2,
                SPECIAL = 3,
                SYNCHRO = 4,
            }
        }
    }
}
