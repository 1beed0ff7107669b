/*
 * Passes the given URL to Application.OpenURL, and is public so UI events can call it.
 */
using UnityEngine;

public class OpenUrl : MonoBehaviour {

  public void OpenLink(string url)
  {
    Application.OpenURL(url);
  }
}
