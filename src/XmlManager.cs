/*
 * Fetches each table named in DownloadData.XmlDown in order and parses its text. Ratio is updated
 * as a whole percent after each table. A table that fails to load is retried every second until it
 * succeeds. Once every table has loaded and the notice is hidden, Update posts the Login game
 * state and removes this component.
 */
using System.Collections;
using UnityEngine;
using Mono.Xml;
using System.IO;

public class XmlManager : MonoBehaviour
{
    public string NowXml;
    public int Ratio;
    public WWW www;
    public bool loadEnd;

    private void Start()
    {
        StartCoroutine(DownLoad());
    }

    private IEnumerator DownLoad()
    {
        for (int i = 0; i < DownloadData.XmlDown.Length; i++)
        {
            NowXml = DownloadData.XmlDown[i];
            www = new WWW(DownloadData.GetXmlPath(i));
            yield return www;

            if (www.error != null)
            {
                Debug.LogError(www.url + "   " + www.error);
                www.Dispose();
                // The table is fetched again after a second; loading ends only with every table.
                i--;
                yield return new WaitForSeconds(1f);
            }
            else
            {
                string path = Application.persistentDataPath + "/xml/" + DownloadData.XmlDown[i] + ".xml";
                // Only the first downloaded copy is saved to disk. Later runs parse the fresh text
                // but keep the existing file.
                if (!File.Exists(path))
                    File.WriteAllBytes(path, www.bytes);

                SmallXmlParser sp = new SmallXmlParser(DownloadData.XmlDown[i]);
                Mono.Xml.DefaultHandler dh = new Mono.Xml.DefaultHandler();
                sp.Parse(www.text, dh);
                // For example, with three tables Ratio reads 33 after the first table and 66 after
                // the second.
                Ratio = (int)((float)(i + 1) / (float)DownloadData.XmlDown.Length * 100f);
                www.Dispose();
            }
        }
        loadEnd = true;
    }

    private void Update()
    {
        // Any key press hides the notice. The switch to Login waits for this as well as for
        // loadEnd.
        if (Input.anyKeyDown)
        {
            Logo.Instance.Notice.SetActive(false);
        }
        if (loadEnd && !Logo.Instance.Notice.activeSelf)
        {
            GControl.AddMessage(GControl.GEvent.GameState, 0, GControl.gameState.Login);
            Destroy(this);
        }
    }
}
