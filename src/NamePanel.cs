/*
 * Floating name labels for world objects. Awake registers AddName for the AddName UI event, and
 * AddName builds a colored label from the message and stores it paired with its anchor transform.
 * Each frame, Update projects every anchor through the main camera into UI camera space to place
 * its label, copies the anchor's active state to the label, and destroys labels whose anchor is
 * gone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NamePanel : MonoBehaviour
{

    public Transform NamePrefab;
    public struct NameBuild
    {
        public Transform top;
        public Transform name;
    }

    /// <summary>
    /// Holds boxed NameBuild values, so reading an entry yields a copy and all fields are set
    /// before Add.
    /// </summary>
    public ArrayList NameList = new ArrayList();

    private static Dictionary<string, int> jp;

    void Awake()
    {
        UIManager.AddEvent(UIManager.UIEvent.AddName, AddName);
    }

    // Update is called once per frame
    void Update()
    {

        for (int i = 0; i < NameList.Count; i++)
        {
            NameBuild build = (NameBuild)NameList[i];
            // A destroyed anchor compares equal to null under Unity's equality, so its label is
            // destroyed; the i-- keeps the entry shifted into slot i from being skipped.
            if (build.top == null)
            {
                Destroy(build.name.gameObject);
                NameList.RemoveAt(i);
                i--;
                continue;
            }
            else if (build.top.gameObject.activeSelf || build.name.gameObject.activeSelf)
            {
                // Without a main camera nothing moves or toggles this frame.
                if (Camera.main != null)
                {
                    build.name.gameObject.SetActive(build.top.gameObject.activeSelf);
                    Vector3 v = Camera.main.WorldToScreenPoint(build.top.position);
                    v = UIManager.UIMainCamera.camera.ScreenToWorldPoint(v);
                    // Places the label on the panel's own depth plane instead of the projected
                    // depth.
                    v.z = transform.position.z;
                    build.name.position = v;
                }
            }
        }
    }

    void AddName(Message m)
    {
        // m.obj must be an object array of type, name, anchor and title in that order, or a cast
        // throws.
        object[] arg = (object[])(m.obj);
        string type = (string)(arg[0]);
        string name = (string)(arg[1]);
        Transform top = (Transform)(arg[2]);
        string title = (string)(arg[3]);

        string color = string.Empty;
        switch (type)
        {
            case "Player":
                color = "[00FFFF]";
                break;
            case "Other":
                color = "[FFFFFF]";
                break;
            case "Enemy":
                color = "[FF0000]";
                break;
            case "Npc":
                color = "[00FF00]";
                break;
            case "Gate":
                color = "[FFE800]";
                break;
            case "Treasure":
                color = "[FF00FF]";
                break;
        }
        // A nonzero arg1 is a quality whose color replaces the type color.
        if ((byte)m.arg1 != 0)
        {
            color = UIData.ColorToString(UIDataShare.GetQualityColor((StateData.Quality)(byte)m.arg1));
        }
        if (title != string.Empty)
        {
            // With a title, the label has two lines: the title in angle brackets above the colored
            // name.
            name = "[FF9100]<" + title + ">\n" + color + name;
        }
        else
        {
            name = color + name;
        }
        NameBuild build;

        build = new NameBuild();
        build.top = top;
        build.name = Instantiate(NamePrefab) as Transform;
        build.name.parent = transform;
        build.name.GetComponent<UILabel>().text = name;
        if (type == "Gate")
        {
            // Gate labels get twice the prefab scale.
            build.name.localScale = 2 * NamePrefab.localScale;
        }
        else
        {
            build.name.localScale = NamePrefab.localScale;
        }
        build.name.name = "name";
        NameList.Add(build);
    }
}
