/*
 * Holds the shared tile tag names, the string keys under which scores, white-tile hits and session
 * counts are saved, and the coin reward for watching a video.
 */
using UnityEngine;

public class Constants {

    public const string TAG_TILE_BLACK = "BlackTile";
    public const string TAG_TILE_WHITE = "WhiteTile";

    public const string KEY_TOTAL_POINTS = "saved_totalPoints";
    public const string KEY_HIGHSCORE = "saved_highscore";
    public const string KEY_LAST_GAME_SCORE = "saved_lastGameScore";

    public const string HITS_ON_WHITE_TILE = "saved_hitsOnWhiteTile";
    public const string GRAND_TOTAL_SCORE = "saved_grandTotalScore";
    public const string NUM_OF_SESSIONS_PLAYED = "saved_numOfSessionsPlayed";

    public const int COINS_AWARDED_ON_WATCHING_VIDEO = 500;
}
