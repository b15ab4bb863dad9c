// Stand-in for the outside downloader plugin (the Android expansion-file download screen) that sits beside the game's
// downloaderInitializer in "loaderVideo". On this machine the expansion file holding the movie is there already: once
// handed its localized "loading" text, it marks the video downloaded (videoDownloaded 1) and sends "init" to its own
// object, where the scene's killMusicForVideo ends the music and loads the movie. Nothing is downloaded.
using UnityEngine;

public class obbDownloader : MonoBehaviour
{
	public virtual void setLocaManager(string text)
	{
		PlayerPrefs.SetInt("videoDownloaded", 1);
		SendMessage("init");
	}
}
