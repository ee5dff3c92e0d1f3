/*
 * Manages serial keys that unlock topics until an expiry date. Keys are looked up in a cloud
 * bucket, and keys already used are remembered in PlayerPrefs. Validate runs the lookup
 * asynchronously and reports through OnQuerySuccess or OnQueryFailed, so both must be set before
 * it is called. After a success, SaveLastKey stores the key and the expiry date. ValidateAtStartup
 * wipes the stored topic and serial data once the saved date has passed.
 */
using KiiCorp.Cloud.Storage;
using System;
using UnityEngine;
using System.Globalization;

public class SerialKey
{

	public delegate void QuerySuccess();
	public static QuerySuccess OnQuerySuccess;

	public delegate void QueryFailed();
	public static QueryFailed OnQueryFailed;

    /// <summary>
    /// Unlock count of the last key a query returned; -1 until one arrives.
    /// </summary>
    public static int unlocks = -1;

    private static string lastValidKey;
    private static string lastValidKeyExpiryDate;

    public static void ValidateAtStartup()
    {
        string expiryDateString = PlayerPrefs.GetString("serial-expiry-date");

        if(expiryDateString != string.Empty)
        {
            if (!HasTimeLeft(expiryDateString))
            {
                ResetAllData();
            }
        }
    }

    public static void ResetAllData()
    {
        // Removes nine topic-named entries, serial slots 0 to 4, and the stored expiry date.
        PlayerPrefs.DeleteKey("1 SelfImage");
        PlayerPrefs.DeleteKey("2 Friendships");
        PlayerPrefs.DeleteKey("3 Independence");
        PlayerPrefs.DeleteKey("4 Family");
        PlayerPrefs.DeleteKey("5 Sexuality");
        PlayerPrefs.DeleteKey("6 Drugs");
        PlayerPrefs.DeleteKey("7 Kiusaaminen");
        PlayerPrefs.DeleteKey("8 Elämänkatsomus");
        PlayerPrefs.DeleteKey("9 Etiikka");

        PlayerPrefs.DeleteKey("serial0");
        PlayerPrefs.DeleteKey("serial1");
        PlayerPrefs.DeleteKey("serial2");
        PlayerPrefs.DeleteKey("serial3");
        PlayerPrefs.DeleteKey("serial4");
        PlayerPrefs.DeleteKey("serial-expiry-date");
    }

	public static void Validate(string serial)
	{
        Debug.Log("Validating serial: " + serial);

		KiiBucket bucket = Kii.Bucket("AppKeys");
		KiiQuery query = new KiiQuery(KiiClause.Equals("key", serial));

		query.Limit = 1;
		// The query finishes in this callback, so the outcome reaches callers only through the two
		// delegates.
		bucket.Query(query, delegate(KiiQueryResult<KiiObject> list, Exception e) {
			if (e != null)
			{
				Debug.LogError("Failed to query " + e.ToString());
				OnQueryFailed();
				return;
			}
            else
            {
                Debug.Log("Query started...");
            }

            bool foundKey = false;

			foreach (KiiObject obj in list)
			{
                Debug.Log("serial obj returned");
				// Here expiryDate holds the key text; validExpiryDate holds the date.
				string expiryDate = obj.GetString("key");
				string validExpiryDate = obj.GetString("expiry_date");
                // Set from the first result even when the checks below reject that key.
                unlocks = obj.GetInt("unlocks");
                if (HasTimeLeft(validExpiryDate) && !KeyAlreadyUsed(expiryDate))
				{                    
					lastValidKey = expiryDate;
					lastValidKeyExpiryDate = validExpiryDate;
                    foundKey = true;
				}
				// Only the first result is examined.
				break;
			}

            Debug.Log("Query ended...");

            if (foundKey)
            {
                OnQuerySuccess();
            }
            else
            {
                OnQueryFailed();
            }
		});
		
	}

    public static void SaveLastKey()
    {
        if (lastValidKey == string.Empty)
        {
            Debug.LogError("Trying to save null serial");
            return;
        }

        int keyId = 0;
        // Finds the first empty slot: with serial0 and serial1 stored, the key goes into serial2.
        while (PlayerPrefs.GetString("serial" + keyId) != string.Empty)
        {
            keyId++;
        }
        PlayerPrefs.SetString("serial" + keyId, lastValidKey);
        Debug.Log("saving keyId = " + keyId);

        string last = string.Empty;
        if ((last = PlayerPrefs.GetString("serial-expiry-date")) != string.Empty)
        {
            DateTime key = Convert.ToDateTime(lastValidKeyExpiryDate, new CultureInfo("fi-FI"));
            DateTime currentSaved = Convert.ToDateTime(last, new CultureInfo("fi-FI"));

            // Keeps the earlier date: a new key that expires sooner than the stored date replaces
            // it, and one that expires later leaves it.
            if (DateTime.Compare(key, currentSaved) <= 0)
            {
                PlayerPrefs.SetString("serial-expiry-date", lastValidKeyExpiryDate);
            }
        }
        else
        {
            PlayerPrefs.SetString("serial-expiry-date", lastValidKeyExpiryDate);
        }
    }

    private static bool KeyAlreadyUsed(string key)
    {
        int keyId = 0;
        string savedKey = string.Empty;
        // Scans serial0, serial1 and so on up to the first empty slot, so any keys stored after a
        // gap in the numbering are not seen.
        while ((savedKey = PlayerPrefs.GetString("serial" + keyId)) != string.Empty)
        {
            keyId++;

            if (savedKey == key)
            {
                Debug.LogError("serial key already used");
                return true;
            }
        }
        Debug.Log("KeyAlreadyUsed = false");
        return false;
    }

    private static bool HasTimeLeft(string expiryDate)
    {
        // Parsed with Finnish culture rules, as in SaveLastKey. A date with no time parses as
        // midnight, so a key stops counting at the start of its expiry day.
        DateTime date = Convert.ToDateTime(expiryDate, new CultureInfo("fi-FI"));
        if (DateTime.Compare(date, DateTime.Now) >= 0)
        {
            Debug.Log("HasTimeLeft = true");
            return true;
        }
        Debug.Log("HasTimeLeft = false");
        return false;
    }
}
