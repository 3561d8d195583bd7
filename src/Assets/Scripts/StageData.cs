public partial class StageData {
    /// <summary>
    /// Lazily creates the shared instance on first call, then reuses it.
    /// </summary>
    public static StageData GetInstance() {
        if (_instance == null) {
            _instance = new StageData();
        }
        return _instance;
    }
}
