/*
 * Plays full-screen movies through Unity's Handheld.PlayFullScreenMovie with aspect-fit scaling.
 * The prologue path joins the movie base URL from the version manager, the prologue prefix, a
 * language prefix, the 16:9 size tag and the .mp4 extension.
 */
using UnityEngine;

public class MoviePlayer
{
    const string REPLACE_ADDRESS = ".app";
    const string REPLACE_ADDRESS_NEW = ".cache";

    const string PROLOGUE_NAME = "Prologue_";
    const string MP4_EXT = ".mp4";

    const string SIZE_3_2 = "960_640";
    const string SIZE_16_9 = "1136_640";
    
    /// <summary>
    /// Indexed by the int value of Localization.instance.StartingLanguage, so only values 0 and 1
    /// are in range.
    /// </summary>
    private static readonly string[] TOP_APPEND_LANGUAGE = new string[]
    {
        "jp_",
        "en_"
    };

    enum EPlayerState
    {
        Init,
        Playing,
        Complete
    }

    static public bool PlayMovie(string movieFileName, Color backColor, FullScreenMovieControlMode mode = FullScreenMovieControlMode.Full)
    {
        return Handheld.PlayFullScreenMovie (movieFileName, backColor, mode, FullScreenMovieScalingMode.AspectFit);
    }

    static public bool PlayPrologueMovie(Color backColor)
    {
        string movie = GetMoviePath();
        // Control mode Hidden shows no playback controls during the prologue.
        return Handheld.PlayFullScreenMovie (movie, backColor, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFit);
    }

    // iOS8の不具合のためｓこし処理を変更
    // 動画再生を行わないようワークアラウンド
    static private bool PlayMovieForiOS8()
    {
        return true;
    }
    
    private static string MOVIE_URL
    {
        get
        {
            var url = string.Empty;

            url = ZALDENEXApp.SharedInstance.VersionManager.GetAccessURLBase(VersionType.media_movie, FileType.file);
            url = ZALDENEXApp.SharedInstance.VersionManager.AddRuntimeOS(url, VersionType.media_movie);
            // string.Replace swaps every occurrence of REPLACE_ADDRESS in the URL, not just the
            // first.
            url = url.Replace(REPLACE_ADDRESS, REPLACE_ADDRESS_NEW);
            return url;
        }
    }

    private static string GetMoviePath()
    {
        string movie = MOVIE_URL;
        movie += PROLOGUE_NAME;
        // Example: with StartingLanguage 1 the result is the base URL followed by
        // Prologue_en_1136_640.mp4.
        movie += TOP_APPEND_LANGUAGE[(int)Localization.instance.StartingLanguage];

        movie += SIZE_16_9;
        movie += MP4_EXT;

        return movie;
    }
}
