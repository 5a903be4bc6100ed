/*
 * Editor helper that runs in edit mode and logs atlas and sprite usage across every UISprite and
 * UILabel Unity has loaded. Ticking one of the inspector booleans is a one-shot trigger. Update
 * clears it before running the matching scan, so each tick runs the scan once.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FindNoUseImage : MonoBehaviour 
{
    public bool FindNoUseImageStart = false;
    public bool FindImagePathStart = false;
    public bool FindAtlasUseImageStart = false;
    public bool ChangeLabelStart = false;
    public string TargetAtlas = "NewMain_Atlas";
    public string ImageName = string.Empty;
    public string AtlasName = "Main_Atlas";
	
	// Update is called once per frame
	void Update () 
    {
	    // Each flag is reset before its method runs. This keeps a scan from repeating on every
	    // edit-mode Update.
	    if(FindNoUseImageStart)
        {
            FindNoUseImageStart = false;
            Find();
        }

        if (FindImagePathStart)
        {
            FindImagePathStart = false;
            FindImage();
        }

        if (FindAtlasUseImageStart)
        {
            FindAtlasUseImageStart = false;
            FindAtlasUseImage();
        }

        if(ChangeLabelStart)
        {
            ChangeLabelStart = false;
            ChangeLabel();
        }
	}

    /// <summary>
    /// Logs each sprite name in TargetAtlas that no loaded UISprite references. The match is on
    /// sprite name only, so a same-named sprite from another atlas also counts as used. Every atlas
    /// sprite triggers a full scan of all UISprites.
    /// </summary>
    void Find()
    {
        Debug.Log("FindStart");
        UIAtlas atlas = LBTool.GetAtlasByName(TargetAtlas);

        System.Collections.Generic.List<UIAtlas.Sprite> spriteList = atlas.spriteList;
        foreach (UIAtlas.Sprite sprite in spriteList)
        {
            string image = sprite.name;

            bool b = false;
            Object[] objs = Resources.FindObjectsOfTypeAll(typeof(UISprite));
            foreach(UISprite uiSprite in objs)
            {
                if(uiSprite.spriteName == image)
                {
                    b = true;
                    break;
                }
            }

            if(!b)
            {
                Debug.Log(image);
            }
        }
        Debug.Log("FindEnd");
    }

    /// <summary>
    /// Logs the hierarchy path of the first UISprite whose spriteName equals ImageName, e.g. "UI
    /// Root/Panel/Icon". It stops after one match.
    /// </summary>
    void FindImage()
    {
        Debug.Log("FindImageStart");

        Object[] objs = Resources.FindObjectsOfTypeAll(typeof(UISprite));

        foreach(UISprite uiSprite in objs)
        {
            if(uiSprite.spriteName == ImageName)
            {
                string path = uiSprite.name;
                // Walks up through the parents, prefixing each name, so the path reads from the
                // root down.
                for (Transform t = uiSprite.transform.parent; t != null; t = t.parent)
                {
                    path = t.gameObject.name + "/" + path;
                }
                Debug.Log(path);
                break;
            }
        }

        Debug.Log("FindImageEnd");
    }

    /// <summary>
    /// Same path logging as FindImage, but it matches on the atlas name. Sprites with no atlas are
    /// skipped before the name is read.
    /// </summary>
    void FindAtlasUseImage()
    {
        Debug.Log("FindAtlasUseImageStart");

        Object[] objs = Resources.FindObjectsOfTypeAll(typeof(UISprite));

        foreach (UISprite uiSprite in objs)
        {
            if (uiSprite.atlas == null)
            {
                continue;
            }

            if (uiSprite.atlas.name.Equals(AtlasName))
            {
                string path = uiSprite.name;
                for (Transform t = uiSprite.transform.parent; t != null; t = t.parent)
                {
                    path = t.gameObject.name + "/" + path;
                }
                Debug.Log(path);
                break;
            }
        }

        Debug.Log("FindAtlasUseImageEnd");
    }

    /// <summary>
    /// Gives every loaded UILabel a black shadow offset by one unit on each axis.
    /// </summary>
    void ChangeLabel()
    {
        Debug.Log("ChangeLabelStart");

        Object[] objs = Resources.FindObjectsOfTypeAll(typeof(UILabel));

        foreach(UILabel uiLabel in objs)
        {
            uiLabel.effectStyle = UILabel.Effect.Shadow;
            uiLabel.effectDistance = new Vector2(1, 1);
            uiLabel.effectColor = Color.black;
        }

        Debug.Log("ChangeLabelEnd");
    }
}
