namespace EvtaVel.Library
{
    /// <summary>
    /// The full client's data files under Data\data, in download order. The complete download
    /// resumes by index into this list (downloadIndex.txt).
    /// </summary>
    public class ClientFiles
    {
        public string[] GetDataFiles()
        {
            return new string[]
            {
                "data.000",
                "data.001",
                "data.002",
                "data.003",
                "data.004",
                "data.005",
                "data.006",
                "data.007"
            };
        }
    }
}
