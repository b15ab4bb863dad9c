/*
 * Sets the available flag when any colon-separated country code in a string pairs with the
 * device's system language name.
 */
using UnityEngine;

[System.Serializable]
public class perkAvailableCountrie : MonoBehaviour
{
	public bool available = false;
	
    public virtual void supportedCountries(string str)
    {
        // Splitting on ':' turns "US:FR" into two codes, which are checked in order.
        string[] arrStr = str.Split(':');
        string language = Application.systemLanguage.ToString().ToString();

        for (var i = 0; i < arrStr.Length; i++)
        {

            if (check(arrStr[i], language) == true)
            {
                // This method never resets the flag to false, so a match from an earlier call
                // stays set.
                available = true;
                break;
            }
        }
    }

    public virtual bool check(string s, string c)
    {
        // A code matches only its listed language: "FR" with French is true, but "FR" with English
        // is false.
        return (s == "US" && c == "English" || s == "UK" && c == "English" || s == "AU" && c == "English" || s == "UK" && c == "English" || s == "FR" && c == "French" || s == "CA" && c == "English" || s == "IN" && c == "English" || s == "IT" && c == "Italian" || s == "ES" && c == "Spanish" || s == "PT" && c == "Portuguese" || s == "TR" && c == "Turkish" || s == "RU" && c == "Russian" || s == "PL" && c == "Polish" || s == "CN" && c == "Chinese" || s == "KR" && c == "Korean" || s == "JP" && c == "Japanese") ? true : false;
    }

    public virtual void Main()
    {
        
    }
}
