/*
 * Fetches account data from a server at startup and checks typed login details with two chained
 * web requests. Start runs StartLoad, which splits the reply on semicolons into items, prints the
 * first record's Name field and switches the menu to tab 4. Acceptbutton runs AttemptLogin, which
 * first asks whether the username exists and only then requests the password for it, switching to
 * tab 3 on a match.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class accountLoginManager : MonoBehaviour
{
    public InputField user, pass;
    public Text info;

    public string[] items;
    public string serverUrl = "https://journey-accounts.example/";

    private void Start()
    {
        StartCoroutine(StartLoad());
    }

    IEnumerator StartLoad()
    {
        WWW itemsData = new WWW(serverUrl + "accountData.php");
        yield return itemsData;

        string itemsDataString = itemsData.text;

        print(itemsDataString);

        items = itemsDataString.Split(';');

        print(GetDataValue(items[0], "Name:"));

        FindObjectOfType<menuTabManager>().ChangeTab(4);
    }

    /// <summary>
    /// Returns the text after the first occurrence of index, cut at the next '|'. For data
    /// "Name:Ann|Age:9" and index "Name:", the start is 0+5, giving "Ann|Age:9", which is then
    /// trimmed to "Ann".
    /// </summary>
    string GetDataValue(string data, string index)
    {
        string value = data.Substring(data.IndexOf(index) + index.Length);
        if (value.Contains("|"))
            value = value.Remove(value.IndexOf("|"));
        return value;
    }

    public void Acceptbutton()
    {
        StartCoroutine(AttemptLogin());
    }

    IEnumerator AttemptLogin()
    {
        if (user.text == string.Empty)
        {
            yield break;
        }

        WWWForm form = new WWWForm();
        form.AddField("usernamePost", user.text);
        WWW www = new WWW(serverUrl + "findUser.php", form);
        yield return www;

        Debug.Log(www.text);
        if (www.text == "notfound")
        {
            Debug.Log("NOT FOUND!");
        }
        else
        {
            Debug.Log("FOUND!");

            WWWForm passForm = new WWWForm();
            passForm.AddField("usernamePost", user.text);
            WWW passWww = new WWW(serverUrl + "findPass.php", passForm);
            yield return passWww;

            if (passWww.text == pass.text)
            {
                Debug.Log("correctPassword!");
                FindObjectOfType<menuTabManager>().ChangeTab(3);
            }
            else
            {
                Debug.Log("incorrectPassword!");
            }
        }
    }
}
