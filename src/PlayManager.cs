/*
 * Defines five string constants naming play types and has no behaviour of its own.
 */
using UnityEngine;

public class PlayManager : MonoBehaviour {

    public const string PLAY_VOD = "vod";
    public const string PLAY_SONG = "song";
    public const string PLAY_SITUATION = "situation";
    public const string PLAY_PACKAGE = "package_bundle";
    public const string PLAY_BRADEVIO = "bradevioPhone";

   

}
