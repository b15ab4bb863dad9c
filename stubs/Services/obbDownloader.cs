// Stand-in for the outside downloader plugin (the Android expansion-file download screen) that sits beside the game's
// downloaderInitializer: it only keeps the localized "loading" text that it is handed; nothing is downloaded.
using UnityEngine;

public class obbDownloader : MonoBehaviour
{
	public string loadingText;

	public virtual void setLocaManager(string text) { loadingText = text; }
}
