/*
 * Runs a command typed into the input field. One exact string wipes all saved data and quits,
 * another sets the AdBlock flag that AdMob reads, and any other text is replaced with err.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommandScript : MonoBehaviour
{

    public InputField inputField;

    public void CommandEnter()
    {
        SendCommand(inputField.text);
    }

    void SendCommand(string cmd)
    {
        switch (cmd)
        {
            case "Delete":
        DeleteCmd();
            break;
            case "ARYT98":
        AdRemoveCmd();
            break;
            default:
            inputField.text = "err";
            break;
        }
        
    }

    void DeleteCmd()
    {
        PlayerPrefs.DeleteAll();
        Application.Quit();
    }

    void AdRemoveCmd()
    {
        PlayerPrefs.SetInt("AdBlock",1);
        inputField.text = "AdBlock";
    }
}
