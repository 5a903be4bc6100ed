/*
 * Shows one bag slot as a stack of child sprites and a label, fed either by a bag entry (pBag) or
 * by a bare item template ID plus a count. Awake finds or builds the child widgets, and RefreshBag
 * then sets which of them are visible and what they show. The property setters store their value
 * and redraw at once, so RefreshBag needs the child references that Awake fills in.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("LB/Tool/MyBagItem")]
public class MyBagItem : MonoBehaviour
{
	[HideInInspector]
	public UISprite bg;
	[HideInInspector]
	public UISprite icon;
	[HideInInspector]
	public UISprite quality;					// pinzhi
	[HideInInspector]
	public UILabel num;
	[HideInInspector]
	public UISprite bindImg;
	[HideInInspector]
	public UISprite openImg;					// open status
	[HideInInspector]
	public ImageButton imageButton;
	
	/// <summary>
	/// Display sources: a nonzero saveBag.fid takes priority; saveItemID and saveItemNum are used
	/// only when fid is 0.
	/// </summary>
	private StateData.pBag saveBag;
	private int saveItemID;
	private int saveItemNum;
	/// <summary>
	/// When false, no ImageButton is attached and any BoxCollider on this object is disabled in
	/// Awake.
	/// </summary>
	public bool isClick = true;
	/// <summary>
	/// False shows only the background and the lock overlay, whatever the item data.
	/// </summary>
	private bool saveOpen = true;
	private bool saveEnable = true;		
	
	public int id
	{
		get { return saveBag.fid; }
		// Zeroes the item ID so the bag entry alone drives the slot.
		set
		{
			this.saveBag.fid = value;
			this.saveItemID = 0;
			RefreshBag();
		}
	}
	
	public StateData.pBag bag
	{
		get { return saveBag; }
		set
		{		
			saveBag = value;
			// Zeroing the item ID keeps only one source active, even if the new bag has fid 0,
			// which empties the slot.
			this.saveItemID = 0;
			RefreshBag();
		}
	}
	
	public int itemID
	{
		get { return saveItemID; }
		set
		{		
			saveItemID = value;
			// Clears fid on the stored bag so the template branch of RefreshBag is reached.
			this.saveBag.fid = 0;
			RefreshBag();
		}
	}
	
	public int itemNum
	{
		get { return saveItemNum; }
		set
		{		
			saveItemNum = value;			
			RefreshBag();
		}
	}
	
	public bool isOpen
	{
		get { return saveOpen; }
		set
		{		
			saveOpen = value;
			RefreshBag();
		}
	}
	
	public bool isEnable
	{
		get { return saveEnable; }
		set
		{
			// Only toggles the GameObject; it does not call RefreshBag.
			saveEnable = value;
			this.gameObject.SetActive(value);
		}
	}
	

	
	/// <summary>
	/// Each widget is reused from a serialized reference, then from a child with a fixed name, and
	/// only otherwise created. Depths 0 to 5 stack background, icon, quality frame, count, bind
	/// lock and open overlay from back to front.
	/// </summary>
	void Awake()
	{		
		Transform t = null;
		
		if (bg == null)
		{
			t = transform.FindChild("MyBagBg");
			if (t == null)
			{
				GameObject go = new GameObject();	
				go.transform.parent = transform;
				go.name = "MyBagBg";
				go.transform.localEulerAngles = Vector3.zero;
				go.transform.localPosition = new Vector3(0f, 0f, -10f);
				go.transform.localScale = new Vector3(78f, 78f, 1f);
				bg = go.AddComponent<UISprite>();
				bg.atlas = LBTool.GetAtlasByName("ItemSkill_Atlas");
				bg.spriteName = "DaoJuGe";
				bg.depth = 0;
			}
			else
			{
				bg = t.GetComponent<UISprite>();
			}
		}
		
		if (this.icon == null)
		{
			t = transform.FindChild("MyBagIcon");
			if (t == null)
			{
				GameObject go = new GameObject();	
				go.transform.parent = transform;
				go.name = "MyBagIcon";
				go.transform.localEulerAngles = Vector3.zero;
				go.transform.localPosition = new Vector3(0f, 0f, -10f);
				go.transform.localScale = new Vector3(72f, 72f, 1f);
				this.icon = go.AddComponent<UISprite>();
				this.icon.atlas = LBTool.GetAtlasByName("ItemSkill_Atlas");
				this.icon.spriteName = "ERROR";
				this.icon.depth = 1;
			}
			else
			{
				icon = t.GetComponent<UISprite>();
			}
		}
		
		if (this.quality == null)
		{
			t = transform.FindChild("MyBagQuality");
			if (t == null)
			{
				GameObject go = new GameObject();	
				go.transform.parent = transform;
				go.name = "MyBagQuality";
				go.transform.localEulerAngles = Vector3.zero;
				go.transform.localPosition = new Vector3(0f, 0f, -10f);
				go.transform.localScale = new Vector3(78f, 78f, 1f);
				this.quality = go.AddComponent<UISprite>();
				this.quality.atlas = LBTool.GetAtlasByName("ItemSkill_Atlas");
				this.quality.type = UISprite.Type.Sliced;
				// New quality frames start as white until RefreshBag applies the real quality.
				LBTool.SetQuality(quality, StateData.Quality.WHITE);
				this.quality.depth = 2;
			}
			else
			{
				quality = t.GetComponent<UISprite>();
			}
		}
		
		if (num == null)
		{
			t = transform.FindChild("MyBagNum");
			if (t == null)
			{
				GameObject go = new GameObject();	
				go.transform.parent = transform;
				go.name = "MyBagNum";
				go.transform.localEulerAngles = Vector3.zero;
				go.transform.localScale = new Vector3(27f, 27f, 1f);
				num = go.AddComponent<UILabel>();
				num.font = LBTool.GetFontByName ("Sys_Font_CHN");
				num.effectStyle = UILabel.Effect.Shadow;
				num.effectColor = Color.black;
				num.pivot = UIWidget.Pivot.BottomRight;
				num.text = string.Empty;
				num.color = Color.white;	
				num.depth = 3;
				// With a bottom-right pivot, the count sits in the lower right corner of the slot.
				go.transform.localPosition = new Vector3(34f, -39f, -20f);
			}
			else
			{
				num = t.GetComponent<UILabel>();
			}
		}	
				
		if (bindImg == null)
		{
			t = transform.FindChild("MyBagLock");
			if (t == null)
			{
				GameObject go = new GameObject();	
				go.transform.parent = transform;
				go.name = "MyBagLock";
				go.transform.localEulerAngles = Vector3.zero;
				go.transform.localPosition = new Vector3(24f, 23f, -10f);
				go.transform.localScale = new Vector3(24f, 25f, 1f);
				bindImg = go.AddComponent<UISprite>();
				bindImg.atlas = LBTool.GetAtlasByName("ItemSkill_Atlas");
				bindImg.spriteName = "BangDingSuo";
				bindImg.depth = 4;
			}
			else
			{
				bindImg = t.GetComponent<UISprite>();
			}
		}
		
		if (openImg == null)
		{
			t = transform.FindChild("MyBagOpenImg");
			if (t == null)
			{
				GameObject go = new GameObject();	
				go.transform.parent = transform;
				go.name = "MyBagOpenImg";
				go.transform.localEulerAngles = Vector3.zero;
				go.transform.localPosition = new Vector3(0f, 0f, -10f);
				go.transform.localScale = new Vector3(77f, 61f, 1f);
				openImg = go.AddComponent<UISprite>();
				openImg.atlas = LBTool.GetAtlasByName("ItemSkill_Atlas");
				openImg.spriteName = "SuoLianXiao";
				openImg.depth = 5;
				// Hidden by default; RefreshBag shows it only when the slot is not open.
				openImg.gameObject.SetActive(false);
			}
			else
			{
				openImg = t.GetComponent<UISprite>();
			}
		}
		
		// The button targets the background sprite and does not use a name or scaling.
		if (isClick && imageButton == null)
		{
			imageButton = gameObject.GetComponent<ImageButton>();
			if (imageButton == null)
			{
				imageButton = gameObject.AddComponent<ImageButton>();
				imageButton.name = null;
				imageButton.isUseName = false;
				imageButton.target = bg;
				imageButton.isUseScale = false;
			}
		}
		
		// Set BoxCollider
		BoxCollider boxCollider3 = gameObject.GetComponent<BoxCollider>();
		if (boxCollider3 != null)
			boxCollider3.enabled = isClick;
	}
	
	void Start ()
	{
		// Runs after Awake, so all child widgets exist by this first draw.
		RefreshBag();
	}
	
	// Refresh the Bag Item
	public void RefreshBag()
	{
		if (saveOpen)
		{
			openImg.gameObject.SetActive(false);
	
			if (saveBag.fid != 0)
			{
				// The template is looked up by the bag's itemid, not by fid, which only marks the
				// slot as filled.
				XmlData.s_itemTemplate itemtemplate = XmlData.itemTemplate[saveBag.itemid];	
				LBTool.SetIcon (icon, itemtemplate.icon);
				icon.transform.localScale = new Vector3(72f, 72f, 1f);
				icon.gameObject.SetActive(true);
			
				LBTool.SetQuality(quality, saveBag.quality);
		
				// A count of 3 shows "x3"; 1 or less shows nothing.
				if (saveBag.count > 1)
				{
					num.text = "x" + saveBag.count;
				}
				else
				{
					num.text = string.Empty;
				}
		
				// Only bind value 1 shows the lock; any other value hides it.
				bindImg.gameObject.SetActive(saveBag.bind == 1 ? true : false);
			}
			else if (saveItemID != 0)
			{
				XmlData.s_itemTemplate itemtemplate = XmlData.itemTemplate[saveItemID];	
				LBTool.SetIcon (icon, itemtemplate.icon);
				icon.transform.localScale = new Vector3(72f, 72f, 1f);
				icon.gameObject.SetActive(true);
			
				// Template items take their quality from the template and never show the bind
				// lock.
				LBTool.SetQuality(quality, itemtemplate.quality);
		
				if (saveItemNum > 1)
				{
					num.text = "x" + saveItemNum;
				}
				else
				{
					num.text = string.Empty;
				}
		
				bindImg.gameObject.SetActive(false);
			}
			else
			{
				// Neither source is set, so the slot shows only the background.
				icon.gameObject.SetActive(false);
				quality.gameObject.SetActive(false);
				num.text = string.Empty;
				bindImg.gameObject.SetActive(false);
			}
		}
		else
		{
			icon.gameObject.SetActive(false);
			quality.gameObject.SetActive(false);
			num.text = string.Empty;
			bindImg.gameObject.SetActive(false);
			openImg.gameObject.SetActive(true);
		}

		bg.gameObject.SetActive(true);
	}
}
