/*
 * Fetches a semicolon-separated text list from the server at start, prints it, and prints the
 * value after a label in the first record.
 */
using System.Collections;
using UnityEngine;

public class DataLoader : MonoBehaviour
{
    public string[] items;
    public string serverUrl = "http://data.example/database/";
    // Use this for initialization
    IEnumerator Start()
    {
        WWW itemsData = new WWW(serverUrl + "accountData.php");
        yield return itemsData;
        string itemsDataString = itemsData.text;
        print(itemsDataString);

        items = itemsDataString.Split(';');
        print(GetDataValue(items[0], "Name:"));
    }

    string GetDataValue(string data, string index)
    {
        // Keeps the text after the label and cuts it at the first pipe, so "Name:abc|Lvl:2" with
        // "Name:" gives "abc".
        string value = data.Substring(data.IndexOf(index) + index.Length);
        if (value.Contains("|"))
        {
            value = value.Remove(value.IndexOf("|"));
        }
        return value;
    }
}
