using System.IO;

public static class BuildtimeInfo
{
    // When the game's assembly was built (its file's write time).
    public static string DateTimeString()
    {
        return File.GetLastWriteTime(typeof(BuildtimeInfo).Assembly.Location).ToString("yyyy-MM-dd HH:mm");
    }
}
