/*
 * A Unity MonoBehaviour singleton that drives the game's on-screen GUI. Each frame it moves the
 * cursor sprite and, while the left button is held or released or an item is being dragged,
 * raycasts the GUI layer. From those hits it picks the hovered and clicked objects and raises
 * static mouse and drag events for other listeners. It builds the day or night GUI prefab and
 * manages the inventory strip, which pages seven items at a time, supports drag and reorder, and
 * animates items being given or removed. It also runs the hint slots with their timed recharge,
 * the menu and data panels, and three hidden-object list modes (HO, HP, HM). Those modes count
 * finds down and, after delayed animations, hand completion back to LogicManager. Static state
 * shared across methods (hits, lastObjHit, InventoryItemsObjs, firstItemIndex, itemsVisible) ties
 * these parts together, and InitGui must run before any method that touches the GUI objects it
 * looks up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Interface : MonoBehaviour {

    /// <summary>
    /// Events numbered 0 belong to the left mouse button and 1 to the right. InterfaceUpdate raises
    /// them all with one shared args object. That object is refilled only on raycast frames, so a
    /// right-button event carries whatever hit data the last left-button or drag frame stored.
    /// </summary>
    public delegate void MouseButtonPressed(InputEventArgs e);
    public static event MouseButtonPressed Pressed0;
    public static event MouseButtonPressed Pressed1;
    public static event MouseButtonPressed Released0;
    public static event MouseButtonPressed Released1;

    public delegate void MouseOver(MouseOverArgs e);
    public static event MouseOver Over;
    public static event MouseOver OverDragTarget;

    /// <summary>
    /// DragStarted is raised at the end of StartDrag, after the item has been lifted out of the
    /// list. DragComplete is raised at the end of EndDrag, after the item has been reinserted. Both
    /// receive the same drag_args instance.
    /// </summary>
    public delegate void DragEvent(DragArgs e);
    public static event DragEvent DragStarted;
    public static event DragEvent DragComplete;

    /// <summary>
    /// isInventoryOpen is set only by OpenInventory and cleared by CloseInventory. ShowGui reads it
    /// to snap the strip to its open height (y 0.9) or its closed height (y 0.7).
    /// </summary>
    private bool isInventoryOpen = false;
    private bool isInventoryMoving = false;
    private bool isInventoryAnimating = false;
    /// <summary>
    /// A first click on the hint or menu panel opens it; a click while the flag is already true
    /// uses it instead (see CheckGui).
    /// </summary>
    private bool isHintOpen = false;
    private bool isMenuOpen = false;
    public GameObject inventory;
    public TextMesh inventory_text;
    public Shader spriteShader;
    /// <summary>
    /// Assigned in Awake so that static members such as InitInventory, DragSuccess and
    /// ReposItemsInInventory can reach the scene component. If several Interface components exist,
    /// the last one to wake wins.
    /// </summary>
    public static Interface _instance;

    /// <summary>
    /// hits is refilled by RaycastUpdate only on frames where InterfaceUpdate raycasts; on every
    /// other frame it keeps the previous array. lastRaycastHitIdx is the position that RaycastHit
    /// last stopped at inside that array.
    /// </summary>
    public static RaycastHit[] hits;
    public static int lastRaycastHitIdx;
    /// <summary>
    /// CheckPriority overwrites lastObjHit for every hit except one that is both the inventory
    /// object and tagged InventoryItem, and even that one is taken when nothing was set yet.
    /// lastObjHit therefore ends as the last qualifying entry of hits, in array order.
    /// </summary>
    public static GameObject lastObjHit;
    public static GameObject lastItemHit;

    /// <summary>
    /// Holds a layer index, not a mask: Start stores the result of NameToLayer, and RaycastUpdate
    /// shifts 1 by it. If the GUI layer is 8, the raycast mask is 1 &lt;&lt; 8 = 256.
    /// </summary>
    public static LayerMask currentLayer;
    /// <summary>
    /// Found by name in Start and used both for the GUI raycasts and for placing the cursor and
    /// dragged items in world space.
    /// </summary>
    public static Camera guiCamera = null;

    private GameObject hintGo;
    private GameObject menuGo;
    private GameObject dataGo;
    private GameObject inventoryGo = null;
    private GameObject inventoryBackGo = null;
    private GameObject inventoryForwardGo = null;
    private GameObject gemmaGo = null;

    private GameObject rechargeParticle;


    /// <summary>
    /// Start loads the day particle here. InitGui can swap in the night particle, but only when
    /// gui_nighttime was still null at that point.
    /// </summary>
    private GameObject hintParticleTemplate;
    /// <summary>
    /// Set while an HO, HP or HM list occupies the inventory strip, which stops CheckGui from
    /// opening the inventory on click. Each On...ListComplete callback clears it.
    /// </summary>
    public bool isInventoryLocked = false;

    public GameObject schermoMenu = null;
    public GameObject schermoScritta = null;

    public GameObject guiInstance;


    public GameObject dataWindowTemplate;
    private GameObject dataWindowInstance;

    // TEMPLATES
    public static GameObject inventoryItemTemplate = null;
    public static GameObject gui_daytime = null;
    public static GameObject gui_nighttime = null;
    public static GameObject itemSlots = null;
    public static GameObject itemsListTemplate = null;
    public static GameObject itemListInstance = null;
    public static GameObject cancelItemTemplate = null;
    public static GameObject maskListTemplate = null;
    public static GameObject maskListInstance = null;
    public static GameObject profileListTemplate = null;
    public static GameObject profileListInstance = null;
    public static GameObject minigameTemplate = null;
    public static GameObject minigameInstance = null;
    public static GameObject maskCameraInstance = null;
    public static GameObject giveItemWindowTemplate = null;
    /// <summary>
    /// Holds the strike-through marks that OnHOClickDelayed creates, one for each hidden object
    /// that is found completely. It is replaced by a new list in OpenHOList and its marks are
    /// destroyed when the list closes.
    /// </summary>
    public List<GameObject> CancelItemsObjs = new List<GameObject>();

    /// <summary>
    /// Index order is display order. ShowAllItems shows indices firstItemIndex to firstItemIndex+6,
    /// and SearchForPosInInventory inserts dropped items by their x position so the list keeps
    /// matching the screen.
    /// </summary>
    public static List<GameObject> InventoryItemsObjs = new List<GameObject>();
    public static List<GameObject> ProfileItemsObjs = new List<GameObject>();
    /// <summary>
    /// When false, InterfaceUpdate only moves the cursor and returns before raycasting or raising
    /// any mouse event. ShowGui(false) clears it, and ShowGui(true) and OnOpenHOListComplete set
    /// it.
    /// </summary>
    public static bool raycastEnabled = true;

    /// <summary>
    /// firstItemIndex is the first inventory index on the shown page. In this class it is set to
    /// either 0 (back button, InitGui) or 7 (forward button, GiveItem). itemsVisible is the number
    /// of items ShowAllItems activated, at most 7; StartDrag lowers it by one while an item is
    /// lifted out.
    /// </summary>
    public static int firstItemIndex = 0;
    public static int itemsVisible = 0;

    /// <summary>
    /// Each entry is one hint slot, and an enabled renderer means the slot is loaded. InitGui fills
    /// five entries at night and seven in daytime, and UseHint and RechargeHint address them by
    /// index.
    /// </summary>
    private List<GameObject> HintsGameObjects;
    private int currentBullet = 0;
    public GameObject hoParticleContainer;

    private CursorMode cursorMode;
    public Texture2D cursorTexture;
    public GameObject cursor = null;

    /// <summary>
    /// Daytime drum step. It cycles 0, 1, ... 6, 0, and UseHint rotates the drum to currentHint *
    /// -51.42 degrees on z.
    /// </summary>
    private int currentHint = 0;
    public GameObject day_hint_template;
    public GameObject night_hint_template;

    /// <summary>
    /// Time.time at which the current recharge period started. InterfaceUpdate refills a slot once
    /// Time.time - hintTimer exceeds currentHintRechargeTimer; for example, with a 60 s period
    /// started at t = 100, the refill comes on the first raycast frame after t = 160.
    /// </summary>
    private float hintTimer;
    public float currentHintRechargeTimer = 60f;
    public bool isHintRecharging = false;

    /// <summary>
    /// Built once in Start and reused by ShowGui. The tweens are named so that ShowGui can stop the
    /// opposite slide by name before it starts a new one.
    /// </summary>
    private Hashtable hashyGuiUp = null;
    private Hashtable hashyGuiDown = null;
    public bool isGuiHidden = false;

    public List<string> VisitedAmbientsList;

    /// <summary>
    /// Rebuilt on each blur call. blurHash ramps a value from 0.3 to 1 through BlurFadeIn, and
    /// blurHash2 ramps it from 1 to 0.3 through BlurFadeOut and then calls BlurFadeOutEnd, which
    /// disables the effect.
    /// </summary>
    private BlurEffect blurFx;
    private Hashtable blurHash;
    private Hashtable blurHash2;
    private Hashtable windowHashMove;
    private Hashtable windowHashScale;
    private Hashtable windowHashMove2;
    private Hashtable windowHashScale2;

    /// <summary>
    /// These argument objects are reused every frame rather than created per event, so a handler
    /// that wants a value later must copy it out.
    /// </summary>
    private InputEventArgs args;
    private MouseOverArgs over_args;
    private MouseOverArgs drag_over_args;

    /// <summary>
    /// objectsToFindCounter counts the distinct hidden objects still missing; it drops only when an
    /// object's number reaches 0. The delayed click coroutines set it to -1 so the completion
    /// coroutine starts only once, and the Close...List methods reset it to 12. objectsToFindTotal
    /// is the size of the HO list and bounds the label lookups in OnHOClick.
    /// </summary>
    private int objectsToFindCounter = 12;
    private int objectsToFindTotal = 12;
    public bool isHoEnded = true;

    /// <summary>
    /// Awake runs before any Start, so _instance is already set when other components' Start
    /// methods call into the static API.
    /// </summary>
    private void Awake () {
        _instance = this;
    }

    // Use this for initialization
    private void Start () {
        // NameToLayer returns an int, and the implicit conversion to LayerMask stores it as
        // .value. That is why RaycastUpdate can shift by currentLayer.value.
        currentLayer = LayerMask.NameToLayer("GUI");

        cursor = GameObject.Find("Cursor");
        // GameObject.Find returns only active objects and null when nothing matches, so a missing
        // or inactive GUI camera makes this line throw.
        guiCamera = GameObject.Find("_GUI_camera").camera;

        args = new InputEventArgs();
        over_args = new MouseOverArgs();
        drag_args = new DragArgs();

        // Shared templates loaded once. The `as` cast yields null if a prefab path does not
        // resolve.
        inventoryItemTemplate = Resources.Load("Prefabs/GUI/InventoryItem") as GameObject;
        gui_daytime = Resources.Load("Prefabs/GUI/_GUI_day") as GameObject;
        gui_nighttime = Resources.Load("Prefabs/GUI/_GUI_Night") as GameObject;
        itemsListTemplate = Resources.Load("Prefabs/GUI/_GUI_itemList") as GameObject;
        cancelItemTemplate = Resources.Load("Prefabs/GUI/CancelItem") as GameObject;
        profileListTemplate = Resources.Load("Prefabs/GUI/_GUI_profileList") as GameObject;
        maskListTemplate = Resources.Load("Prefabs/GUI/_GUI_maskList") as GameObject;
        giveItemWindowTemplate = Resources.Load("Prefabs/GUI/WINDOW_GIVEITEM") as GameObject;
        rechargeParticle = Resources.Load("Prefabs/Particles/RechargeParticle") as GameObject;

        // The two slide targets for the whole GUI instance: y 0 over 1.5 s to show it and y -0.65
        // over 2 s to hide it.
        hashyGuiUp = iTween.Hash("name", "guiUp", "position", new Vector3(0f, 0f, 0f), "time", 1.5f);
        hashyGuiDown = iTween.Hash("name", "guiDown", "position", new Vector3(0f, -0.65f, 0f), "time", 2.0f);

        hintParticleTemplate = Resources.Load("Prefabs/Particles/_Day_helpParticle") as GameObject;

        // The system cursor is hidden, and the Cursor object found above is moved to the mouse
        // every frame by InterfaceUpdate. Invoke calls SetCustomCursor by name after one second.
        Screen.showCursor = false;
        Invoke("SetCustomCursor",1.0f);

        firstItemIndex = 0;
    }

    public void SetCustomCursor() {
    }

    /// <summary>
    /// Rebuilds the GUI from the day or night prefab and looks up every named child that the rest
    /// of the class uses. It must be called before ShowGui, the inventory methods, or any click
    /// handling that touches these objects.
    /// </summary>
    public void InitGui () {
        // prima di istanziare il gui mettendo in memoria le risorse corrette
        if (gui_daytime == null) {
            gui_daytime = (Resources.Load("Prefabs/GUI/_GUI_day") as GameObject);
            hintParticleTemplate = (Resources.Load("Prefabs/Particles/_Day_helpParticle") as GameObject);
        }

        if (gui_nighttime == null) {
            gui_nighttime = (Resources.Load("Prefabs/GUI/_GUI_Night") as GameObject);
            hintParticleTemplate = (Resources.Load("Prefabs/Particles/_Night_helpParticle") as GameObject);
        }

        GameObject template = LogicManager.daytime ? gui_daytime : gui_nighttime;

        isGuiHidden = false;
        firstItemIndex = 0;
        // iTween.Stop with no arguments stops every tween in the scene, so slides still running on
        // the old GUI cannot act on objects that are about to be destroyed.
        iTween.Stop();

        // DestroyImmediate removes the old instance right away. Its children share names with the
        // new ones, and a deferred Destroy would leave them findable by the GameObject.Find calls
        // below in this same frame.
        DestroyImmediate(guiInstance);
        guiInstance = Instantiate(template) as GameObject;
        guiInstance.transform.parent = GameObject.Find("_GUI").transform;
        // Copying the template name drops the "(Clone)" suffix that Instantiate adds.
        guiInstance.name = template.name;

        hintGo = GameObject.Find("Hint_gui");
        menuGo = GameObject.Find("Menu_gui");
        inventory = GameObject.Find("Inventory_gui");
        inventory_text = GameObject.Find("Inventory_text").GetComponent<TextMesh>();
        itemSlots = GameObject.Find("_GUI_itemSlots");

        schermoMenu = GameObject.Find("GUI_Dsx_schermo");
        schermoScritta = GameObject.Find("Journal_text");

        inventoryBackGo = GameObject.Find("Inventory_back");
        inventoryForwardGo = GameObject.Find("Inventory_forward");
        dataGo = GameObject.Find("GUI_Dsx_portaSchermo");
        gemmaGo = GameObject.Find("GUI_gemma");

        // pos is how far the left edge of the menu body lies from the left edge of the GUI
        // camera's view at depth 5. Subtracting it aligns the two edges; for example, a body edge
        // at -4.2 with a view edge at -4.0 gives pos = -0.2, and the menu moves 0.2 to the right.
        float pos = GameObject.Find("GUI_Dsx_corpo").renderer.bounds.min.x - guiCamera.ViewportToWorldPoint(new Vector3(0, 0, 5)).x;  
        menuGo.transform.position = new Vector3(menuGo.transform.position.x - pos, menuGo.transform.position.y, menuGo.transform.position.z);

        // Mirror of the menu step for the hint panel: it aligns the right edge of GUI_DDx_base
        // with the right edge of the view (viewport x = 1).
        pos = GameObject.Find("GUI_DDx_base").renderer.bounds.max.x - guiCamera.ViewportToWorldPoint(new Vector3(1, 0, 5)).x;    
        hintGo.transform.position = new Vector3(hintGo.transform.position.x - pos, hintGo.transform.position.y, hintGo.transform.position.z);
        Debug.Log(pos);

        // The order here fixes the slot indices that UseHint and RechargeHint use. Night GUIs get
        // five slots and daytime GUIs seven.
        HintsGameObjects = new List<GameObject>();
        HintsGameObjects.Add(GameObject.Find("GUI_DDx_proiettile1"));
        HintsGameObjects.Add(GameObject.Find("GUI_DDx_proiettile2"));
        HintsGameObjects.Add(GameObject.Find("GUI_DDx_proiettile3"));
        HintsGameObjects.Add(GameObject.Find("GUI_DDx_proiettile4"));
        HintsGameObjects.Add(GameObject.Find("GUI_DDx_proiettile5"));
        if (LogicManager.daytime) {
            HintsGameObjects.Add(GameObject.Find("GUI_DDx_proiettile6"));
            HintsGameObjects.Add(GameObject.Find("GUI_DDx_proiettile7"));
        }


        // If the difficulty matches none of the three cases, currentHintRechargeTimer keeps its
        // previous value, which starts at 60.
        if (HOEngine.difficulty == Difficulty.EASY) { // EASY

            currentHintRechargeTimer = HOEngine.HINTTIMER_EASY;
        } else if (HOEngine.difficulty==Difficulty.NORMAL) { // NORMAL
            currentHintRechargeTimer = HOEngine.HINTTIMER_NORMAL;
        }else if (HOEngine.difficulty==Difficulty.HARD) { // HARD
            currentHintRechargeTimer = HOEngine.HINTTIMER_HARD;
        }
    }

    /// <summary>
    /// Does nothing when the inventory is already open. With the GUI hidden it snaps the strip to
    /// the open height without sound, so the strip is already open when the GUI slides back. The
    /// tween is named inventory_tween so that ShowGui can stop it.
    /// </summary>
    private void OpenInventory() {
        if (!isInventoryOpen) {
            if (!isGuiHidden) {
                isInventoryOpen = true;
                var hashy = iTween.Hash("name", "inventory_tween",
                                        "position",new Vector3(0f,0.9f,-2.5f),
                                        "delay", 0.0f, 
                                        "time", 0.5f, 
                                        "easetype", iTween.EaseType.linear
                                        );
                iTween.MoveTo(inventory, hashy);

                Ariel.Play("Inventory_sfx", Ariel.SoundType.SFX, "_GUI", false, true);
            } else {
                inventory.transform.localPosition = (new Vector3(0f,0.9f,-2.5f));
            }

        }
    }

    /// <summary>
    /// Coroutine. The flag is cleared first and then one frame passes; if OpenInventory runs in the
    /// meantime and sets the flag again, the slide down is skipped. The fade-out of the item labels
    /// still runs either way.
    /// </summary>
    private IEnumerator CloseInventory() {
        isInventoryOpen = false;
        yield return new WaitForSeconds(0.0f);

        if (!isInventoryOpen) {
            if (!isGuiHidden) {
                var tempHash = iTween.Hash("name", "inventory_tween", 
                                           "position", new Vector3(0f,0.7f,-2.5f),
                                           "delay", 0, 
                                           "time", 0.5f, 
                                           "easetype", iTween.EaseType.linear
                                           );
                iTween.MoveTo(inventory, tempHash);
            } else {
                inventory.transform.localPosition = (new Vector3(0f,0.7f,-2.5f));
            }
        }


        var hashy1 = iTween.Hash("name", "itemtextstart", 
                                 "color", new Color(1, 1, 1, 1),
                                 "time", 0.5f,
                                 "delay", 0.0f
                                 );

        var hashy2 = iTween.Hash("name", "itemtextend", 
                                 "color", new Color(1, 1, 1, 0),
                                 "time", 0.5f,
                                 "delay", 0.1f
                                 );
        // Named label tweens from CheckOnOverText are stopped first, so a running fade-in does not
        // fight this fade-out. Then every renderer under each inventory item fades to alpha 0
        // after a 0.1 s delay.
        iTween.StopByName("itemtextstart");
        iTween.StopByName("itemtextend");

        foreach (GameObject go in InventoryItemsObjs) {
            Renderer[] rends = go.GetComponentsInChildren<Renderer>();
            if (rends != null) {
                foreach (Renderer r in rends)
                    iTween.ColorTo(r.gameObject, hashy2);
            }
        }
    }

    /// <summary>
    /// Starts an HO round. It locks and hides the inventory items, puts the name-list prefab under
    /// the item slots, and raises the strip to y 1. When that tween finishes, OnOpenHOListComplete
    /// turns GUI raycasts back on.
    /// </summary>
    public void OpenHOList () {
        isInventoryLocked = true;
        ShowAllItems(false);
        isHoEnded = false;

        CancelItemsObjs = new List<GameObject>();

        itemListInstance = Instantiate(itemsListTemplate) as GameObject;
        itemListInstance.transform.parent = GameObject.Find("_GUI_itemSlots").transform;
        itemListInstance.transform.localPosition = Vector3.zero;

        var hashy = iTween.Hash("position", new Vector3(0,1f,-2.5f),
                                "delay", 0.1f,
                                "time", 0.5f, 
                                "easetype",iTween.EaseType.easeInBack,
                                "oncomplete", "OnOpenHOListComplete",
                                "oncompletetarget", this.gameObject
                                );

        iTween.MoveTo(inventory, hashy);

        TextMesh[] names = itemListInstance.GetComponentsInChildren<TextMesh>();
        // The active logic element must be an LE_HiddenObject, or this cast throws. The counter
        // starts at the full list size, because every listed object still has to be found.
        objectsToFindTotal = ((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects.Count;
        objectsToFindCounter = objectsToFindTotal;


        // The list prefab's twelve text slots are filled in order, and slots past the list size
        // are destroyed. For example, with 9 objects, names[0..8] get labels and names[9..11] are
        // removed. The destroyed slots all follow the used ones, so index i < objectsToFindTotal
        // still points at the same label in later lookups.
        for (int i = 0; i < 12; i++) {

            if (i < objectsToFindTotal) {

                // The translation key is "<element id>_<object id>". The translated name is stored
                // back on the hoObject so OnHOClickDelayed can rebuild the label without
                // translating again. A count above 1 is appended, giving for example "Name x3".
                string tempItem = LogicManager.currentActiveLogicElement.id + "_" + 
                ((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects[i].id;
                Debug.Log(tempItem);
                string tempName = TranslationManager.GetTranslatedName(tempItem);
                ((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects[i].name = tempName;

                if (((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects[i].number > 1)
                    tempName += " x" + ((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects[i].number;

                names[i].gameObject.GetComponent<TranslatedText>().ForceUpdateText(tempName);
            } else {
                Destroy(names[i].gameObject);
            }
        }

        inventory_text.text = TranslationManager.GetTranslatedInterfaceName("Find_text") + " " + objectsToFindCounter;
    }

    /// <summary>
    /// Starts an HP round, which shows a row of sprites instead of names. For each hidden object it
    /// finds the scene object by id and renames sprite i to that id. Only when the object exists
    /// does it set the sprite to "&lt;ambient id&gt;_&lt;id&gt;", apply spriteShader and show it. j
    /// counts the objects present and becomes the number to find.
    /// </summary>
    public void OpenHPList () {
        isInventoryLocked = true;
        ShowAllItems(false);
        isHoEnded = false;

        profileListInstance = Instantiate(profileListTemplate) as GameObject;
        profileListInstance.transform.parent = GameObject.Find("_GUI_itemSlots").transform;
        profileListInstance.transform.localPosition = Vector3.zero;

        var hashy = iTween.Hash("position", new Vector3(0,1f,-2.5f),
                                "delay", 0.1f,
                                "time", 0.5f, 
                                "easetype",iTween.EaseType.easeInBack,
                                "oncomplete", "OnOpenHOListComplete",
                                "oncompletetarget", this.gameObject
                                );

        iTween.MoveTo(inventory, hashy);

        tk2dSprite[] sprites = profileListInstance.GetComponentsInChildren<tk2dSprite>();
        GameObject go;
        string name;
        int j = 0;
        Debug.Log(((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects.Count);
        for (int i = 0 ; i < ((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects.Count ; i++ ) {
             name = ((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects[i].id;
             go = GameObject.Find(name);
            ProfileItemsObjs.Add(go);
            sprites[i].gameObject.name = ((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects[i].id;
            if (go != null)
            {
                sprites[i].SetSprite(LogicManager.currentAct.currentAmbiente.id + "_" + name);
                sprites[i].renderer.material.shader = spriteShader;
                sprites[i].renderer.enabled = true;
                j++;
            }
        }
        objectsToFindCounter = j;
        Vector3 tempPos = Vector3.zero;
        tempPos.x = profileListInstance.collider.bounds.center.x;

        // The sprites are spaced one fifth of the list collider's width apart. The three ids below
        // narrow that spacing for their scenes, for example 1.0 becomes 0.667 with /1.5 or 0.833
        // with /1.2.
        float offset =  profileListInstance.collider.bounds.size.x/5;

        if (LogicManager.currentActiveLogicElement.id == "AMIND09_HO02") {
            offset/=1.5f;
        }
        if (LogicManager.currentActiveLogicElement.id == "AMMIS01_HO01") {
            offset/=1.2f;
        }
        if (LogicManager.currentActiveLogicElement.id == "AMCEN03_HO01") {
            offset/=1.2f;
        }

        float sprDimension = 0;

        for (int i = 0; i < j; i++) {
            // Centres j sprites around the collider's centre with sprDimension 0: x_i = c -
            // offset*(j-1)/2 + offset*i. With c = 0, offset 1 and j = 3 this gives -1, 0, 1. The
            // next two lines shift each sprite by the gap between its pivot and its visual centre
            // and set y 0.05 below the collider centre.
            tempPos.x = profileListInstance.collider.bounds.center.x - (sprDimension + offset) * (j-1)/2 + (sprDimension+offset) * i;
            tempPos.x -= sprites[i].renderer.bounds.center.x - sprites[i].transform.position.x;
            tempPos.y = profileListInstance.collider.bounds.center.y - sprites[i].renderer.bounds.center.y - 0.05f;
            sprites[i].transform.localPosition = tempPos;
        }

        inventory_text.text = TranslationManager.GetTranslatedInterfaceName("Find_text") + " " + objectsToFindCounter;
    }

    /// <summary>
    /// Starts an HM round. The cursor sprite is hidden and MaskCamera is parented under the cursor
    /// at its x/y origin while keeping its own z, so it follows the mouse that InterfaceUpdate
    /// moves each frame. Both the profile and mask lists are created, and the strip rises only to y
    /// 0.8, the height ShowGui also uses for HM.
    /// </summary>
    public void OpenHMList () {
        isInventoryLocked = true;
        ShowAllItems(false);
        isHoEnded = false;

        maskCameraInstance = GameObject.Find("MaskCamera");
        GameObject cursor = GameObject.Find("Cursor");
        cursor.renderer.enabled = false;
        maskCameraInstance.transform.parent = cursor.transform;
        maskCameraInstance.transform.localPosition = new Vector3(0f,0f,maskCameraInstance.transform.localPosition.z);

        profileListInstance = Instantiate(profileListTemplate) as GameObject;
        profileListInstance.transform.parent = GameObject.Find("_GUI_itemSlots").transform;
        profileListInstance.transform.localPosition = Vector3.zero;

        maskListInstance = Instantiate(maskListTemplate) as GameObject;
        maskListInstance.transform.parent = GameObject.Find("_GUI_itemSlots").transform;
        maskListInstance.transform.localPosition = Vector3.zero;

        var hashy = iTween.Hash("position", new Vector3(0,0.8f,-2.5f),
                                "delay", 0.1f,
                                "time", 0.5f, 
                                "easetype",iTween.EaseType.easeInBack,
                                "oncomplete", "OnOpenHOListComplete",
                                "oncompletetarget", this.gameObject
                                );

        iTween.MoveTo(inventory, hashy);

        tk2dSprite[] sprites = profileListInstance.GetComponentsInChildren<tk2dSprite>();
        GameObject go;
        string name;
        int j = 0;

        // The mask list's caption comes from the first hidden object, so an HM element needs at
        // least one entry in hiddenObjects.
        string textKey = LogicManager.currentActiveLogicElement.id + "_" + ((LE_HiddenObject) LogicManager.currentActiveLogicElement).hiddenObjects[0].id;
        Debug.Log(textKey);
        maskListInstance.GetComponentInChildren<TranslatedText>().ForceUpdate(textKey);

        // The counter becomes the number of listed objects currently present in the scene; entries
        // whose object cannot be found do not count.
        for (int i = 0 ; i < ((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects.Count ; i++ ) {
            name = ((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects[i].id;
            go = GameObject.Find(name);
            ProfileItemsObjs.Add(go);
            if (go != null)
            {
                j++;

            }
        }
        objectsToFindCounter = j; 
        inventory_text.text = TranslationManager.GetTranslatedInterfaceName("Find_text") + " " + objectsToFindCounter;
    }

    /// <summary>
    /// Called by iTween by method name on this GameObject when an Open...List tween completes.
    /// </summary>
    public void OnOpenHOListComplete () {
        EnableGuiRaycast(true);
    }

    /// <summary>
    /// Closing is split in two steps. This step resets the counter, removes the strike marks and
    /// any zoom view, and slides the strip back to y 0.7. The state teardown waits for
    /// OnCloseHOListComplete when the tween ends.
    /// </summary>
    public void CloseHOList () {
        objectsToFindCounter=12;
        isHoEnded = true;
        var hashy = iTween.Hash("position", new Vector3(0,0.7f,-2.5f),
                                "delay", 0, 
                                "time", 0.5f,  
                                "easetype",iTween.EaseType.easeOutBack,
                                "oncomplete", "OnCloseHOListComplete",
                                "oncompletetarget", this.gameObject
                                );

        iTween.MoveTo(inventory, hashy);

        foreach (GameObject go in CancelItemsObjs) {
            Destroy(go);
        }

        if (InputManager._instance.zoomInstance != null)
            Destroy(InputManager._instance.zoomInstance);
    }

    /// <summary>
    /// Creates the give-item window prefab and hands it the item names to award.
    /// </summary>
    public void GiveItemAfterHO (List<string> ItemsToGive) {
        GameObject window = Instantiate(giveItemWindowTemplate) as GameObject;
        window.GetComponent<Window_GiveItems>().GiveItems(ItemsToGive);
    }

    /// <summary>
    /// Runs after the close tween. It marks the element done, stops all tweens, unlocks and
    /// re-shows the inventory, removes the list and restores the label. If the element unlocks
    /// items, their names are copied into a new list for the give-item window; otherwise
    /// LogicManager.CheckLogic runs directly, so CheckLogic is called here only when there is
    /// nothing to give.
    /// </summary>
    public void OnCloseHOListComplete () {

        LogicManager.currentActiveLogicElement.done = true;
        iTween.Stop();
        foreach (GameObject go in CancelItemsObjs) {
            Destroy(go);
        }
        isInventoryLocked = false;
        ShowAllItems(true);
        DestroyObject(itemListInstance);
        inventory_text.text = TranslationManager.GetTranslatedInterfaceName("Inventory_text");
        LogicManager.currentActiveLogicElement.done = true;

        List<string> ItemsToGive = new List<string>();
        if (InputManager._instance.isSpamCounterActive) {
            InputManager._instance.SpamCounterStop();
        }

        if (LogicManager.currentActiveLogicElement.unlockItem != null) {
            foreach (string name in LogicManager.currentActiveLogicElement.unlockItem) {
                ItemsToGive.Add(name);
            }
            GiveItemAfterHO(ItemsToGive);
        } else {
            if (InputManager._instance.isSpamCounterActive) {
                InputManager._instance.SpamCounterStop();
            }
            if (InputManager._instance.zoomInstance != null)
                Destroy(InputManager._instance.zoomInstance);

            LogicManager.InstanceLogicManager().CheckLogic();
        }
    }


    /// <summary>
    /// HP counterpart of CloseHOList. No strike marks exist in this mode, so it only resets state,
    /// removes any zoom view and starts the close tween.
    /// </summary>
    public void CloseHPList () {
        objectsToFindCounter=12;
        isHoEnded = true;
        var hashy = iTween.Hash("position", new Vector3(0,0.7f,-2.5f),
                                "delay", 0, 
                                "time", 0.5f,  
                                "easetype",iTween.EaseType.easeOutBack,
                                "oncomplete", "OnCloseHPListComplete",
                                "oncompletetarget", this.gameObject
                                );
        iTween.MoveTo(inventory, hashy);

        if (InputManager._instance.zoomInstance != null)
            Destroy(InputManager._instance.zoomInstance);
    }

    /// <summary>
    /// Same completion sequence as OnCloseHOListComplete, but it also destroys the sprite row that
    /// OpenHPList created.
    /// </summary>
    public void OnCloseHPListComplete () {
        LogicManager.currentActiveLogicElement.done = true;
        iTween.Stop();
        Destroy(profileListInstance);
        isInventoryLocked = false;
        ShowAllItems(true);
        DestroyObject(itemListInstance);
        inventory_text.text = TranslationManager.GetTranslatedInterfaceName("Inventory_text");
        LogicManager.currentActiveLogicElement.done = true;

        List<string> ItemsToGive = new List<string>();
        if (InputManager._instance.isSpamCounterActive) {
            InputManager._instance.SpamCounterStop();
        }

        if (LogicManager.currentActiveLogicElement.unlockItem != null) {
            foreach (string name in LogicManager.currentActiveLogicElement.unlockItem) {
                ItemsToGive.Add(name);
            }
            GiveItemAfterHO(ItemsToGive);
        } else {
            if (InputManager._instance.zoomInstance != null)
                Destroy(InputManager._instance.zoomInstance);
            if (InputManager._instance.isSpamCounterActive) {
                InputManager._instance.SpamCounterStop();
            }
            LogicManager.InstanceLogicManager().CheckLogic();
        }
    }
    /// <summary>
    /// Unlike the HO and HP variants, the mask and profile lists are destroyed before the strip
    /// starts moving down.
    /// </summary>
    public void CloseHMList () {
        objectsToFindCounter=12;
        isHoEnded = true;
        DestroyObject(maskListInstance);
        Destroy(profileListInstance);
        var hashy = iTween.Hash("position", new Vector3(0,0.7f,-2.5f),
                                "delay", 0, 
                                "time", 0.5f,  
                                "easetype",iTween.EaseType.easeOutBack,
                                "oncomplete", "OnCloseHMListComplete",
                                "oncompletetarget", this.gameObject
                                );
        iTween.MoveTo(inventory, hashy);
    }
    /// <summary>
    /// Destroys MaskCamera, which OpenHMList had parented under the cursor, then follows the same
    /// unlock and give-or-CheckLogic sequence as the other completion callbacks.
    /// </summary>
    public void OnCloseHMListComplete () {
        LogicManager.currentActiveLogicElement.done = true;
        iTween.Stop();
        Destroy(maskCameraInstance);
        GameObject cursor = GameObject.Find("Cursor");
        isInventoryLocked = false;
        ShowAllItems(true);
        DestroyObject(itemListInstance);
        inventory_text.text = TranslationManager.GetTranslatedInterfaceName("Inventory_text");
        LogicManager.currentActiveLogicElement.done = true;
        if (InputManager._instance.isSpamCounterActive) {
            InputManager._instance.SpamCounterStop();
        }

        List<string> ItemsToGive = new List<string>();

        if (LogicManager.currentActiveLogicElement.unlockItem != null) {
            foreach (string name in LogicManager.currentActiveLogicElement.unlockItem) {
                ItemsToGive.Add(name);
            }
            GiveItemAfterHO(ItemsToGive);
        } else {

            if (InputManager._instance.isSpamCounterActive) {
                InputManager._instance.SpamCounterStop();
            }
            LogicManager.InstanceLogicManager().CheckLogic();
        }
    }

    /// <summary>
    /// Handles a click on a hidden object in HO mode. It spawns a particle, destroys the object and
    /// decrements its remaining number; the distinct counter drops only when that number reaches 0.
    /// It then flies the particle to the matching label and leaves the label update to
    /// OnHOClickDelayed.
    /// </summary>
    public void OnHOClick (hoObject ho, GameObject go) {
        if (objectsToFindCounter == 0)
            return;
        // The particle start is the object's centre expressed in the main camera's local frame,
        // divided by the orthographic size, with 1 added to y and the object's z kept. For
        // example, an offset of (2, 1) with size 5 gives (0.4, 1.2).
        Vector3 posPart = Camera.main.transform.InverseTransformDirection(go.renderer.bounds.center - Camera.main.transform.position);
        Debug.Log(posPart);
        posPart /= Camera.main.orthographicSize;
        posPart.y++;
        posPart.z = go.renderer.bounds.center.z;



        GameObject tempPart = (GameObject) Instantiate(hoParticleContainer, posPart, go.transform.rotation);
        Ariel.Play("oggettoPreso_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
        Destroy(go);
        ho.number--;
        if (ho.number == 0) {
            objectsToFindCounter--;
        }
        inventory_text.text = TranslationManager.GetTranslatedInterfaceName("Find_text") + " " + objectsToFindCounter;

        TextMesh[] names = itemListInstance.GetComponentsInChildren<TextMesh>();
        // The first list entry whose id matches decides the label index i. The 1.5 s flight
        // matches the first wait in OnHOClickDelayed.
        for (int i = 0; i < objectsToFindTotal; i++) {
            if (((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects[i].id == ho.id) {
                var hashy = iTween.Hash("position", names[i].gameObject.transform.position,
                                        "delay", 0.0f, 
                                        "time", 1.5f,
                                        "easetype", iTween.EaseType.easeInBack);
                iTween.MoveTo(tempPart, hashy);
                StartCoroutine(OnHOClickDelayed(ho , i, tempPart));
                break;
            }
        }
    }

    /// <summary>
    /// HP version of OnHOClick. The particle starts at the object's own world centre and flies to
    /// the centre of sprite i in the profile row.
    /// </summary>
    public void OnHPClick (hoObject ho, GameObject go) {
        if (objectsToFindCounter == 0)
            return;


        GameObject tempPart = (GameObject) Instantiate(hoParticleContainer, go.renderer.bounds.center, go.transform.rotation);
        Ariel.Play("oggettoPreso_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
        Destroy(go);
        ho.number--;
        if (ho.number == 0) {
            objectsToFindCounter--;
        }
        inventory_text.text = TranslationManager.GetTranslatedInterfaceName("Find_text") + " " + objectsToFindCounter;
        tk2dSprite[] sprites = profileListInstance.GetComponentsInChildren<tk2dSprite>();

        for (int i = 0; i < 12; i++) {
            if (((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects[i].id == ho.id) {
                var hashy = iTween.Hash("position", sprites[i].gameObject.renderer.bounds.center,
                                        "delay", 0.0f, 
                                        "time", 1.5f,
                                        "easetype", iTween.EaseType.easeInBack);
                iTween.MoveTo(tempPart, hashy);
                StartCoroutine(OnHPClickDelayed(ho , i, tempPart));
                break;
            }
        }
    }

    /// <summary>
    /// HM version. There is no list entry to fly to, so the particle stays in place and index 0 is
    /// passed along.
    /// </summary>
    public void OnHMClick (hoObject ho, GameObject go) {
        if (objectsToFindCounter == 0) return;

        GameObject tempPart = (GameObject) Instantiate(hoParticleContainer, go.renderer.bounds.center, go.transform.rotation);
        Ariel.Play("oggettoPreso_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
        Destroy(go);
        ho.number--;
        if (ho.number == 0) {
            objectsToFindCounter--;
        }
        inventory_text.text = TranslationManager.GetTranslatedInterfaceName("Find_text") + " " + objectsToFindCounter;

        StartCoroutine(OnHMClickDelayed(ho , 0, tempPart));
    }

    /// <summary>
    /// Timeline after an HO click. At 1.5 s emission stops, at 1.75 s a fully found object gets a
    /// strike mark, at 2.0 s the label is rewritten, and at 2.2 s the particle is destroyed. The
    /// labels are fetched before the first wait.
    /// </summary>
    private IEnumerator OnHOClickDelayed(hoObject ho, int i, GameObject part) {
        TextMesh[] tempItemNames = itemListInstance.GetComponentsInChildren<TextMesh>();
        yield return new WaitForSeconds(1.5f);

        ParticleSystem[] partComponents = part.GetComponentsInChildren<ParticleSystem>();

        foreach (ParticleSystem p in partComponents) {
            p.enableEmission = false;
        }


        yield return new WaitForSeconds(0.25f);

        if (ho.number == 0) {
            GameObject tempCancel = Instantiate(cancelItemTemplate) as GameObject;
            CancelItemsObjs.Add(tempCancel);
            // localPosition is set while the mark has no parent, so it acts as a world position,
            // and the parenting that follows keeps that world position. The mark sits at the
            // label's left edge and one unit nearer in z.
            tempCancel.transform.localPosition = new Vector3(tempItemNames[i].gameObject.renderer.bounds.min.x,
                                                             tempItemNames[i].gameObject.renderer.bounds.center.y,
                                                             tempItemNames[i].gameObject.transform.position.z - 1);

            tempCancel.transform.parent = inventory.transform;
            // The x scale stretches the mark across the label: label width / (mark width * 10).
            // For a label 2 wide and a mark 0.5 wide this gives 0.4.
            iTween.ScaleTo(tempCancel, 
                           new Vector3(tempItemNames[i].gameObject.renderer.bounds.size.x/(tempCancel.renderer.bounds.size.x*10),1,1),
                           0.75f);
        }

        yield return new WaitForSeconds(0.25f);

        ((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects[i].number = ho.number;
        int tempNum = ((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects[i].number;
        string tempName = ((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects[i].name;

        // The label becomes "Name xN" while more than one copy remains, plain "Name" for exactly
        // one, and greys out at zero.
        if (tempNum > 1) {
            tempName+=" x" + ((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects[i].number;
        } else if (tempNum == 0) {
            iTween.ColorTo(tempItemNames[i].gameObject, Color.grey, 1f);
        }
        tempItemNames[i].text = tempName;

        yield return new WaitForSeconds(0.2f);
        Destroy(part);
        Debug.Log(objectsToFindCounter);

        // Only the coroutine that sees the counter at exactly 0 starts completion. Setting it to
        // -1 keeps later coroutines from starting DelayedHoDone a second time.
        if (objectsToFindCounter == 0) {
            objectsToFindCounter = -1;
            StartCoroutine(DelayedHoDone());
            Ariel.Play("vistaSuccess_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
        }
    }

    /// <summary>
    /// HP timeline: emission stops at 1.5 s, sprite i fades to white at 2.0 s once its object is
    /// fully found, and the particle is removed at 2.2 s. It plays no success sound, unlike HpDone.
    /// </summary>
    private IEnumerator OnHPClickDelayed(hoObject ho, int i, GameObject part) {
        tk2dSprite[] tempSprites = profileListInstance.GetComponentsInChildren<tk2dSprite>();
        yield return new WaitForSeconds(1.5f);

        ParticleSystem[] partComponents = part.GetComponentsInChildren<ParticleSystem>();

        foreach (ParticleSystem p in partComponents) {
            p.enableEmission = false;
        }


        yield return new WaitForSeconds(0.5f);

        ((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects[i].number = ho.number;
        int tempNum = ((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects[i].number;
        string tempName = ((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects[i].name;

        if (tempNum > 1) {
            tempName+=" x" + ((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects[i].number;
        } else if (tempNum == 0) {
            tempSprites[i].GetComponent<FadeObject>().FadeColor(1, Color.white);
        }

        yield return new WaitForSeconds(0.2f);
        Destroy(part);
        Debug.Log(objectsToFindCounter);
        if (objectsToFindCounter == 0) {
            objectsToFindCounter = -1;
            StartCoroutine(DelayedHpDone());
        }
    }

    /// <summary>
    /// The waits add up to the same 2.2 s as the HO path, so HM finds end on the same timing even
    /// though nothing here depends on the steps between them.
    /// </summary>
    private IEnumerator OnHMClickDelayed(hoObject ho, int i, GameObject part) {
        yield return new WaitForSeconds(1.5f);

        ParticleSystem[] partComponents = part.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem p in partComponents) {
            p.enableEmission = false;
        }


        yield return new WaitForSeconds(0.25f);


        yield return new WaitForSeconds(0.25f);

        yield return new WaitForSeconds(0.2f);
        Destroy(part);
        Debug.Log(objectsToFindCounter);
        if (objectsToFindCounter == 0) {
            objectsToFindCounter = -1;
            StartCoroutine(DelayedHmDone());
            Ariel.Play("vistaSuccess_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
        }
    }

    /// <summary>
    /// Waits 2 s after the final find, then asks the LogicManager, found by object name, to end the
    /// hidden-object round.
    /// </summary>
    private IEnumerator DelayedHoDone () {
        yield return new WaitForSeconds(2.0f);
        GameObject.Find("LogicManager").GetComponent<LogicManager>().EndHiddenObject();
    }
    /// <summary>
    /// Public entry that ends an HP round directly, without going through the find counter, and
    /// plays the success sound.
    /// </summary>
    public void HpDone () {
        StartCoroutine(DelayedHpDone());
        Ariel.Play("vistaSuccess_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
    }

    private IEnumerator DelayedHpDone () {
        yield return new WaitForSeconds(2.0f);
        GameObject.Find("LogicManager").GetComponent<LogicManager>().EndHiddenProfile();
    }

    private IEnumerator DelayedHmDone () {
        yield return new WaitForSeconds(2.0f);
        GameObject.Find("LogicManager").GetComponent<LogicManager>().EndHiddenMask();
    }

    /// <summary>
    /// Setting speed to 1 while the clip is already playing turns a running close back into an open
    /// from its current frame. The clip is restarted only when nothing is playing.
    /// </summary>
    private void OpenHint () {
        isHintOpen = true;
        hintGo.animation["GUI_DDX_OPEN"].speed = 1;

        if (!hintGo.animation.isPlaying) {
            hintGo.animation.Play("GUI_DDX_OPEN");
        }
        Ariel.Play("GuiSx_sfx", Ariel.SoundType.SFX, "_GUI", false, true);
    }

    /// <summary>
    /// Closing plays the same clip backwards. When it is idle, time is moved to the clip's end so
    /// reverse playback starts from the open pose. When it is playing, the speed flip reverses it
    /// in place, and no sound is played.
    /// </summary>
    private void CloseHint () {
        isHintOpen = false;
        hintGo.animation["GUI_DDX_OPEN"].speed = -1;
        if (!hintGo.animation.isPlaying) {
            hintGo.animation["GUI_DDX_OPEN"].time = hintGo.animation["GUI_DDX_OPEN"].length;
            hintGo.animation.Play("GUI_DDX_OPEN");
            Ariel.Play("GuiSx_sfx", Ariel.SoundType.SFX, "_GUI", false, true);
        }
    }

    /// <summary>
    /// Spends one hint slot. The camera zoom is reset first. Daytime turns a drum and cycles
    /// through the slots; night moves a gear and takes the first loaded slot. A target is chosen
    /// from the hint list on the AM layer, or a random remaining object on the HO layer, and is
    /// marked with the hint template.
    /// </summary>
    private void UseHint () {
        Camera.main.gameObject.GetComponent<CameraZoomPinch>().ResetCamera();
        if (LogicManager.daytime) {
            GameObject rotaTamburi = GameObject.Find("Tamburo");


            // currentHint steps 0, 1, ... 6 and then wraps to 0. The third use, for example,
            // rotates the drum to 3 * -51.42 = -154.26 degrees.
            if (currentHint == 6)
                currentHint = 0;
            else currentHint++;

            Hashtable t = iTween.Hash(
                "name", "UseHint",
                "z", currentHint * -51.42f,
                "time", .25f,
                "islocal", true
            );
            iTween.RotateTo(rotaTamburi,t);

            // The post-increment compares the old value: 6 wraps to 0, and anything else advances
            // by one. Starting from 0, the first use therefore checks slot 1.
            if (currentBullet++ == 6)
                currentBullet = 0;
            // An empty slot only plays the empty sound, although the drum has already turned. On
            // the AM layer a slot is spent only when a target is found; on the HO layer it is
            // spent even when no objects are left to point at.
            if (HintsGameObjects[currentBullet].renderer.enabled) {
                if (InputManager.currentLayer.value == LayerMask.NameToLayer("AM")) {
                    GameObject target = SearchForHelpTarget();
                    if (target != null) {
                        Instantiate(day_hint_template, new Vector3(target.collider.bounds.center.x,
                                                   target.collider.bounds.center.y, -9.9f),
                                    new Quaternion(0, 0, 0, 0));
                        HintsGameObjects[currentBullet].renderer.enabled = false;
                        Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "Tamburo", false, true);
                        Instantiate(hintParticleTemplate);
                        // The timer starts only when no recharge is already running, so several
                        // uses share one running period and RechargeHint refills one slot per
                        // period.
                        if (!isHintRecharging) {
                            isHintRecharging = true;
                            hintTimer = Time.time;
                        }
                    }
                } else if (InputManager.currentLayer.value==LayerMask.NameToLayer("HO")) {
                    List<hoObject> hiddenObjects = ((LE_HiddenObject) LogicManager.currentActiveLogicElement).hiddenObjects;
                    List<hoObject> objectsLeft = new List<hoObject>();
                    foreach (hoObject h in hiddenObjects) {
                        if (h.number > 0 && GameObject.Find(h.id) != null)
                            objectsLeft.Add(h);
                    }
                    if (objectsLeft.Count > 0) {
                        // Picks a random hidden object still needing finds among those in the scene.
                        GameObject target = GameObject.Find(objectsLeft[Random.Range(0,objectsLeft.Count)].id);
                        Instantiate(day_hint_template, new Vector3(target.collider.bounds.center.x,
                                                   target.collider.bounds.center.y, -9.9f),
                                    new Quaternion(0, 0, 0, 0));
                    }

                    HintsGameObjects[currentBullet].renderer.enabled = false;
                    Ariel.Play("shot01_sfx", Ariel.SoundType.SFX, "Tamburo", false, true);
                    Instantiate(hintParticleTemplate);
                    if (!isHintRecharging) {
                        isHintRecharging = true;
                        hintTimer = Time.time;
                    }
                }
            } else {
                Ariel.Play("gunEmpty_sfx", Ariel.SoundType.SFX, "Tamburo", false, true);
            }

        }

        if (!LogicManager.daytime) {

            // The gear moves to the first local position in 0.15 s and then, after a 0.15 s delay,
            // to the second in 0.35 s.
            GameObject rotaTamburi = GameObject.Find("GUI_DDx_tamburoIngranaggio");
            Hashtable t = 
                iTween.Hash("name","UseHint", 
                            "position", new Vector3(-1.607236f, 0.5088917f, -.2f),
                            "time", .15f,
                            "islocal", true
                );
            iTween.MoveTo(rotaTamburi,t);


            t = 
                iTween.Hash("name","UseHint", 
                            "position", new Vector3(-1.607236f, 0.572883f, -.2f),
                            "time", .35f,
                            "islocal", true,
                            "delay",.15f
                );
            iTween.MoveTo(rotaTamburi,t);

            // Takes the lowest-index loaded slot. If none is loaded, currentBullet stays 0, the
            // check below fails and the empty sound plays. For example, with slots 0 and 1 empty,
            // slot 2 is used and currentBullet ends at 3.
            currentBullet = 0;
            for (int i = 0; i < HintsGameObjects.Count; i++) {
                if (HintsGameObjects[i].renderer.enabled) {
                    currentBullet = i;
                    break;
                }
            }
            if (HintsGameObjects[currentBullet].renderer.enabled) {
                if (InputManager.currentLayer.value == LayerMask.NameToLayer("AM")) {
                    GameObject target = SearchForHelpTarget();
                    if (target != null) {
                        Instantiate(night_hint_template, new Vector3(target.collider.bounds.center.x,
                                                       target.collider.bounds.center.y, -9.9f),
                                    new Quaternion(0, 0, 0, 0));
                        HintsGameObjects[currentBullet++].renderer.enabled = false;
                        Ariel.Play("knife01_sfx", Ariel.SoundType.SFX, "Tamburo", false, true);
                        if (!isHintRecharging) {
                            isHintRecharging = true;
                            hintTimer = Time.time;
                        }
                    }
                }
                if (InputManager.currentLayer.value==LayerMask.NameToLayer("HO")) {
                    List<hoObject> hiddenObjects = ((LE_HiddenObject) LogicManager.currentActiveLogicElement).hiddenObjects;
                    List<hoObject> objectsLeft = new List<hoObject>();
                    foreach (hoObject h in hiddenObjects) {
                        if (h.number > 0 && GameObject.Find(h.id) != null)
                            objectsLeft.Add(h);
                    }
                    if (objectsLeft.Count > 0) {
                        GameObject target = GameObject.Find(objectsLeft[Random.Range(0,objectsLeft.Count)].id);
                        Instantiate(night_hint_template, new Vector3(target.collider.bounds.center.x,
                                                       target.collider.bounds.center.y, -9.9f),
                                    new Quaternion(0, 0, 0, 0));
                    }
                    HintsGameObjects[currentBullet++].renderer.enabled = false;
                    Ariel.Play("knife01_sfx", Ariel.SoundType.SFX, "Tamburo", false, true);
                    if (!isHintRecharging) {
                        isHintRecharging = true;
                        hintTimer = Time.time;
                    }
                }
            } else {
                Ariel.Play("gunEmpty_sfx", Ariel.SoundType.SFX, "Tamburo", false, true);
            }
        }
    }

    /// <summary>
    /// Walks LogicManager.NewHintsList from the front, removing stale entries, until a target
    /// object is found or the list runs out. An entry's name is compared with the current ambient
    /// id. A hint in another ambient yields the exit leading toward it, found with
    /// FindWayToEnvironment.
    /// </summary>
    private GameObject SearchForHelpTarget() {

        Debug.Log ("+++++++++++ SEARCHING FOR HELP EFFECT +++++++++++");

        GameObject target = null;
        LogicElement hintLe = null;

        while (LogicManager.NewHintsList.Count > 0 && target == null) {
            hintLe = LogicManager.FindItemInLogic(LogicManager.NewHintsList[0].id);
            if (hintLe == null) {
                // The entry is not an inventory item. For OBSERVE_ ids with _VR, the object named
                // by the second "_" part after "OBSERVE_" is used; for example, "OBSERVE_VR_Box"
                // gives "Box". hintLe stays null in that case, so the check below removes the
                // entry while the found target is still returned.
                if (LogicManager.NewHintsList[0].id.Contains("OBSERVE_")) {
                    if (LogicManager.NewHintsList[0].id.Contains("_VR")) {
                        string tempString =  LogicManager.NewHintsList[0].id.Split(new string[] {"OBSERVE_"} , System.StringSplitOptions.None)[1];
                        target = GameObject.Find(tempString.Split("_".ToCharArray())[1]);
                    } else if (LogicManager.NewHintsList.Count > 1 && LogicManager.FindLeInLogic(LogicManager.NewHintsList[1].id).done == false){
                        string tempString =  LogicManager.NewHintsList[0].id.Split(new string[] {"OBSERVE_"} , System.StringSplitOptions.None)[1];
                        Debug.Log("string " + tempString);
                        hintLe = LogicManager.FindLeInLogic(tempString);
                        target = GameObject.Find(tempString);
                        return target;
                    } else {
                        Debug.Log ("REMOVING HINT 2: ");
                        LogicManager.NewHintsList.RemoveAt (0);
                        continue;
                    }


                } else {
                    hintLe = LogicManager.FindLeInLogic(LogicManager.NewHintsList[0].id);
                }

            } else {
                Debug.Log ("HINT IS ITEM");
                // An item hint whose logic element is already active is dropped, and the next
                // entry is examined.
                if (hintLe.active) {
                    Debug.Log ("REMOVING HINT IS ITEM");
                    LogicManager.NewHintsList.RemoveAt(0);
                    hintLe = null;
                    continue;
                }
            }

            Debug.Log("HINT LE TROVATO 1: " + LogicManager.NewHintsList[0].id);
            Debug.Log("HINT LE TROVATO 2: " + hintLe);
            Debug.Log("HINT LE TROVATO 3: ");
            Debug.Log("POSIZIONE HINT LE TROVATO: " + LogicManager.NewHintsList[0].name);

            // A null or finished element is removed and the loop continues. The other branches
            // below break out after one attempt, even when no target was found.
            if (hintLe == null || hintLe.done) {
                Debug.Log ("REMOVING HINT 1: ");
                LogicManager.NewHintsList.RemoveAt(0);
            } else {

                if (LogicManager.NewHintsList[0].name == LogicManager.currentAct.currentAmbiente.id) {
                    if (LogicManager.NewHintsList[0].id.Contains("_VR")) {
                        // For _VR ids the object is named by the second "_"-separated part of the
                        // id; otherwise the whole id is the object's name. If the object is not in
                        // the scene, the entry is removed but the loop still ends, and null is
                        // returned.
                        target = GameObject.Find(LogicManager.NewHintsList[0].id.Split("_".ToCharArray())[1]);
                    } else {
                        target = GameObject.Find(LogicManager.NewHintsList[0].id);
                    }
                    Debug.Log("HINT TROVATO 4: " + target);

                    if (target == null) {
                        Debug.Log ("REMOVING HINT 3: ");
                        LogicManager.NewHintsList.RemoveAt(0);
                    }
                    break;
                } else {
                    Debug.Log ("FIND EXIT BECAUSE " + LogicManager.NewHintsList[0].name);
                    // Each search starts with no location visited; with no route yet the hint waits.
                    VisitedAmbientsList = null;
                    LogicElement tempLe = FindWayToEnvironment(LogicManager.currentAct.currentAmbiente.id, LogicManager.NewHintsList[0].name);
                    if (tempLe != null) target = GameObject.Find(tempLe.id);
                    break;
                }
            }
        }
        return target;
    }

    /// <summary>
    /// Depth-first search over active, not-done exits. Exit ids are split on "To" and the part
    /// after it is taken as the next ambient. VisitedAmbientsList stops cycles; the caller resets
    /// it before each search.
    /// </summary>
    public LogicElement FindWayToEnvironment (string currentEnv, string goalEnv) {
        // Null marks the start of a new search; recursive calls share and extend the same list.
        if (VisitedAmbientsList == null) {
            VisitedAmbientsList = new List<string>();
        }

        VisitedAmbientsList.Add(currentEnv);

        List<LogicElement> exits = LogicManager.FindLeCurrentExitsInLogic(currentEnv);

        if (exits.Count > 0) {
            //Funzione che cerca se tra le uscite, ce ne sia una che porta direttamente all'ambiente cercato
            foreach(LogicElement c in exits) {
                // A direct exit is one that is usable and whose id contains the goal ambient's id
                // anywhere.
                if (c.active && !c.done && c.id.Contains(goalEnv)) {
                    VisitedAmbientsList=null;
                    Debug.Log("Return Env: " + c.id);
                    return c;
                }
            }

            //Funzione che cerca se tra le uscite non attraversate e non visitate ce n'è una con prossima uscita corretta
            foreach(LogicElement c in exits) {
                if (c.active && !c.done) {
                    Debug.Log("Splitting: " + c.id);
                    // Each active, not-done exit id must contain "To", because index 1 of the
                    // split is read. For example, "AM01ToAM02" gives "AM02" as the next ambient.
                    string tempString = c.id.Split(new string[] {"To"} , System.StringSplitOptions.None)[1];
                    Debug.Log("Splitted: " + tempString);
                    if (!VisitedAmbientsList.Contains(tempString)) {
                        Debug.Log("Check 1");
                        // The exit returned is always the first hop out of currentEnv, never the
                        // deeper one found by the recursion. Ambients added by failed branches
                        // stay in the list, so sibling branches do not explore them again.
                        if (FindWayToEnvironment(tempString, goalEnv) != null) {
                            VisitedAmbientsList=null;
                            Debug.Log("returning env: " + c.id);
                            return c;
                        }
                    }
                }
            }

            return null;
        } else {
            return null;
        }
    }

    /// <summary>
    /// Refills the first empty slot in list order and plays the reload sound. If any other slot is
    /// still empty, recharging stays on and the period restarts from now. For example, with three
    /// empty slots, one is refilled and two more periods follow. With no empty slot, the particle
    /// still spawns and recharging stops.
    /// </summary>
    private void RechargeHint () {

        Debug.Log ("+++++++++++ RECHARGING +++++++++++");

        isHintRecharging = false;
        hintTimer = Time.time;
        bool slotRefilled = false;
        Instantiate(rechargeParticle);
        foreach (GameObject go in HintsGameObjects) {
            if (!go.renderer.enabled) {
                if (slotRefilled == false) {
                    go.renderer.enabled = true;
                    slotRefilled = true;
                    Ariel.Play("gunReload_sfx", Ariel.SoundType.SFX, "Tamburo", false, true);
                } else {
                    isHintRecharging = true;
                }
            }
        }
    }


    /// <summary>
    /// Ignored when the menu is already open. It uses the same forward and reverse clip handling as
    /// the hint panel and fades in the menu screen and its text.
    /// </summary>
    private void OpenMenu () {
        if (isMenuOpen) return;
        isMenuOpen = true;
        menuGo.animation["GUI_DSX_OPEN"].speed = 1f;
        if (!menuGo.animation.isPlaying) {
            menuGo.animation.Play("GUI_DSX_OPEN");
        }
        Ariel.Play("GuiDx_sfx", Ariel.SoundType.SFX, "_GUI", false, true);
        iTween.ColorTo(schermoScritta, new Color(1, 1, 1, 1), 1);
        schermoMenu.GetComponent<FadeObject>().FadeIn(2.0f);
    }

    /// <summary>
    /// Ignored when the menu is already closed. It reverses the open clip from its end when idle,
    /// or in place when playing, and fades the screen and text out.
    /// </summary>
    private void CloseMenu () {
        if (!isMenuOpen) return;
        isMenuOpen = false;
        menuGo.animation["GUI_DSX_OPEN"].speed = -1;
        if (!menuGo.animation.isPlaying) {
            Ariel.Play("GuiDx_sfx", Ariel.SoundType.SFX, "_GUI", false, true);
            menuGo.animation["GUI_DSX_OPEN"].time = menuGo.animation["GUI_DSX_OPEN"].length;
            menuGo.animation.Play("GUI_DSX_OPEN");
        }
        iTween.ColorTo(schermoScritta, new Color(1, 1, 1, 0), 1);
        schermoMenu.GetComponent<FadeObject>().FadeOut(2.0f, false);
    }

    /// <summary>
    /// Allows only one data window at a time, and only while an act is loaded and the GUI is shown.
    /// </summary>
    private void OpenData () {
        if (dataWindowInstance == null && LogicManager.currentAct != null && !_instance.isGuiHidden) {
            dataWindowInstance = Instantiate(dataWindowTemplate) as GameObject;
        }
    }

    /// <summary>
    /// The minigame prefab is loaded from a path built from the active element's id and placed at z
    /// -7. Opening it closes the inventory and ramps the camera blur up through BlurFadeIn.
    /// </summary>
    public void OpenMinigame() {
        minigameTemplate = Resources.Load("Prefabs/Minigames/"+LogicManager.currentActiveLogicElement.id) as GameObject;

        minigameInstance = Instantiate(minigameTemplate, new Vector3(0,0,-7), 
                                       new Quaternion(0,0,0,0)) as GameObject;
        StartCoroutine(CloseInventory());
        blurFx = Camera.main.GetComponent<BlurEffect>();
        blurHash = iTween.Hash("name", "blur", "from", 0.3, "to", 1, "time", 0.1f, "onupdate", "BlurFadeIn");
        blurHash2 = iTween.Hash("name", "blur", "from", 1, "to", 0.3, "time", 0.1f, 
                                "onupdate", "BlurFadeOut", "oncomplete", "BlurFadeOutEnd");
        blurFx.enabled = true;
        iTween.ValueTo (this.gameObject, blurHash);
    }

    /// <summary>
    /// Returns input to the AM layer before CheckLogic runs, then ramps the blur down;
    /// BlurFadeOutEnd disables it at the end.
    /// </summary>
    public void CloseMinigame() {
        Destroy (minigameInstance);
        InputManager.currentLayer.value = LayerMask.NameToLayer("AM");
        GameObject.Find("LogicManager").GetComponent<LogicManager>().CheckLogic();
        blurFx = Camera.main.GetComponent<BlurEffect>();
        blurHash = iTween.Hash("name", "blur", "from", 0.3, "to", 1, "time", 0.1f, "onupdate", "BlurFadeIn");
        blurHash2 = iTween.Hash("name", "blur", "from", 1, "to", 0.3, "time", 0.1f, 
                                "onupdate", "BlurFadeOut", "oncomplete", "BlurFadeOutEnd");
        blurFx.enabled = true;
        iTween.ValueTo (this.gameObject, blurHash2);
    }

    public void ResetMinigame() {
        // DestroyImmediate removes the old minigame at once, not at the end of the frame, before
        // StartMinigame runs.
        DestroyImmediate (minigameInstance);
        LogicManager.InstanceLogicManager().StartMinigame();
    }

    public void OpenVistaRavvicinata(string vrName) {
        // GameObject.Find returns only active objects, so the root of this view has to be active
        // even while its children are off.
        GameObject vista = GameObject.Find(vrName);

        if (vista == null ) {
            Debug.Log("OHCCAZZO " + vrName);
        }

        // vista is used even when the lookup failed and was only logged, so a missing name throws
        // here.
        vista.SetActiveRecursively(true);
        blurFx = Camera.main.GetComponent<BlurEffect>();
        blurHash = iTween.Hash("name", "blur", "from", 0.3, "to", 1, "time", 0.1f, "onupdate", "BlurFadeIn");
        blurHash2 = iTween.Hash("name", "blur", "from", 1, "to", 0.3, "time", 0.1f,
                                "onupdate", "BlurFadeOut", "oncomplete", "BlurFadeOutEnd");
        blurFx.enabled = true;
        iTween.ValueTo (this.gameObject, blurHash);
    }

    public void CloseVistaRavvicinata(string name) {
        GameObject vista = GameObject.Find(name);
        // Everything below the root is switched off, and then only the root is switched back on.
        // The root therefore stays findable by name for the next OpenVistaRavvicinata call.
        vista.SetActiveRecursively(false);
        vista.active = true;
        blurFx = Camera.main.GetComponent<BlurEffect>();
        blurHash = iTween.Hash("name", "blur", "from", 0.3, "to", 1, "time", 0.1f, "onupdate", "BlurFadeIn");
        blurHash2 = iTween.Hash("name", "blur", "from", 1, "to", 0.3, "time", 0.1f, 
                                "onupdate", "BlurFadeOut", "oncomplete", "BlurFadeOutEnd");
        blurFx.enabled = true;
        iTween.ValueTo (this.gameObject, blurHash2);

        GameObject.Find("LogicManager").GetComponent<LogicManager>().CheckLogic();
    }

    /// <summary>
    /// Driven by the 0.3-to-1 tween. Iterations go from (int)(0.3*5) = 1 to 5, and the spread goes
    /// from 0.075 to 0.25.
    /// </summary>
    public void BlurFadeIn(float val) {
        if (blurFx != null) {
            blurFx.iterations = (int)(val*5);
            blurFx.blurSpread = val/4;
        }
    }
    /// <summary>
    /// Driven by the 1-to-0.3 tween. Iterations go from 7 down to (int)(0.3*7) = 2, and the spread
    /// uses the same val/4 scale as the fade-in.
    /// </summary>
    public void BlurFadeOut(float val) {
        if (blurFx != null) {
            blurFx.iterations = (int)(val*7);
            blurFx.blurSpread = val/4;
        }
    }

    public void BlurFadeOutEnd() {
        if (blurFx != null) {
            blurFx.enabled = false;
        }
    }

    #region Mouse (singleClicks)

    /// <summary>
    /// Invoking an event that has no subscribers would throw, so each raiser checks for null first.
    /// </summary>
    private static void MouseButton0Pressed (InputEventArgs e) {
        if (Pressed0 != null)
            Pressed0(e);
    }

    private static void MouseButton1Pressed (InputEventArgs e) {
        if (Pressed1 != null) {
            Pressed1(e);
        }
    }

    private static void MouseButton0Released (InputEventArgs e) {
        if (Released0 != null)
            Released0(e);
    }

    private static void MouseButton1Released (InputEventArgs e) {
        if (Released1 != null) {
            Released1(e);
        }
    }

    /// <summary>
    /// These events are static, so they keep every attached handler, and the handler's target
    /// object, reachable until it is detached.
    /// </summary>
    public static void Mouse0DownAttach (MouseButtonPressed attach) {
        Pressed0 += attach;
    }

    public static void Mouse0DownDetach (MouseButtonPressed detach) {
        Pressed0 -= detach;
    }

    public static void Mouse0UpAttach (MouseButtonPressed attach) {
        Released0 += attach;
    }

    public static void Mouse0UpDetach (MouseButtonPressed detach) {
        Released0 -= detach;
    }

    public static void Mouse1DownAttach (MouseButtonPressed attach) {
        Pressed1 += attach;
    }

    public static void Mouse1DownDetach (MouseButtonPressed detach) {
        Pressed1 -= detach;
    }

    public static void Mouse1UpAttach (MouseButtonPressed attach) {
        Released1 += attach;
    }

    public static void Mouse1UpDetach (MouseButtonPressed detach) {
        Released1 -= detach;
    }

    public static void MouseOverAttach (MouseOver attach) {
        Over += attach;
    }

    public static void MouseOverDetach (MouseOver detach) {
        Over -= detach;
    }

    private static void MouseOverObj (MouseOverArgs e){
        if (Over != null)
            Over(e);
    }

    #endregion

    public static void EnableGuiRaycast (bool enable) {
        raycastEnabled = enable;
    }

    /// <summary>
    /// Does nothing before InitGui has created the GUI. The strip first snaps to its open or closed
    /// height. While an unfinished round is active on the HO layer, it snaps instead to the list
    /// height: 0.8 for HM and 1 for the others. Then the whole GUI slides in or out, and hiding
    /// also turns off GUI raycasts.
    /// </summary>
    public void ShowGui(bool _show){
        if (guiInstance == null) {
            return;
        }

        if (isInventoryOpen) {
            inventory.transform.localPosition = (new Vector3(0f,0.9f,-2.5f));
        } else {
            inventory.transform.localPosition = (new Vector3(0f,0.7f,-2.5f));
        }

        if (InputManager.currentLayer.value == LayerMask.NameToLayer("HO") && LogicManager.currentActiveLogicElement.done == false) {
            if (HOEngine.currentHiddenObjectType == HiddenObjectType.HM) {
                inventory.transform.localPosition = (new Vector3(0f,.8f,-2.5f));
            } else {
                inventory.transform.localPosition = (new Vector3(0f,1,-2.5f));
            }
        }


        if (_show) {
            raycastEnabled = true;
            isGuiHidden = false;
            iTween.StopByName("guiDown");
            iTween.StopByName("inventory_tween");
            iTween.MoveTo(guiInstance, hashyGuiUp);
        } else {
            raycastEnabled = false;
            isGuiHidden = true;
            iTween.StopByName("guiUp");
            iTween.StopByName("inventory_tween");
            iTween.MoveTo(guiInstance, hashyGuiDown);
        }
    }
    #region MouseClickRay/Drag

    /// <summary>
    /// Casts from the GUI camera through the mouse position against the GUI layer only, and keeps
    /// every hit within the given distance.
    /// </summary>
    public static void RaycastUpdate (float distance) {
        Ray ray = guiCamera.ScreenPointToRay(new Vector3(Input.mousePosition.x,
                                                         Input.mousePosition.y,
                                                         0));

        hits = Physics.RaycastAll(ray, distance, (1 << currentLayer.value));
    }

    /// <summary>
    /// On a match, lastRaycastHitIdx is left at the matching index. On a miss it ends equal to
    /// hits.Length.
    /// </summary>
    public static bool RaycastHit (GameObject checkObj) {
        if (hits == null)
            return false;

        lastRaycastHitIdx = 0;

        foreach (RaycastHit r in hits) {
            if (r.collider.gameObject == checkObj) {
                return true;
            }
            lastRaycastHitIdx++;
        }

        return false;
    }

    /// <summary>
    /// The previous frame's results move into the prev_ fields before the hits are re-evaluated.
    /// InterfaceUpdate calls CheckMouseOver before this method, so hover changes are detected one
    /// raycast frame late. When hits is null, new_over_obj keeps its old value.
    /// </summary>
    private void CheckRaycastHitPriority () { // Usato da parte gui per determninare cosa cliccare (esistono stesse funzioni basate in inputmanager)
        over_args.prev_over_obj = lastObjHit;
        over_args.prev_over_item = over_args.new_over_item;
        lastObjHit = null;
        over_args.new_over_item = null;
        if (hits == null)
            return;

        foreach (RaycastHit r in hits) {
            CheckPriority(r.collider.gameObject);
        }

        over_args.new_over_obj = lastObjHit;
    }

    private void CheckPriority (GameObject checkObj) {
        // new_over_item ends as the last hit tagged InventoryItem, or null when no hit has that
        // tag.
        if (checkObj.tag == "InventoryItem") {
            over_args.new_over_item = checkObj;
        }

        if (lastObjHit == null || (checkObj.tag != "InventoryItem" || checkObj != inventory))
        lastObjHit = checkObj;
    }

    /// <summary>
    /// Acts only when the hovered GUI object changed. Any GUI object gives the default cursor.
    /// Otherwise, InputManager's scene hit picks the cursor by tag, and with neither present the
    /// cursor is left unchanged. Leaving the hint panel closes it, and leaving the menu closes it
    /// unless the pointer moved onto the data panel, or from the data panel back onto the menu.
    /// </summary>
    private void CheckMouseOver () { // singola chiamata!!

        if (over_args.new_over_obj != over_args.prev_over_obj) {

            // determinazione cursore
            if (over_args.new_over_obj != null) {
                Cursor.SetCursorType(Cursor.CursorType.DEFAULT);
            }
            else if (InputManager.lastObjHit != null){
                if (InputManager.lastObjHit.tag == "MgTrigger") {
                    Cursor.SetCursorType(Cursor.CursorType.ZOOM);
                } else if (InputManager.lastObjHit.tag == "VrTrigger") {
                    Cursor.SetCursorType(Cursor.CursorType.ZOOM);
                } else if (InputManager.lastObjHit.tag == "Item" || InputManager.lastObjHit.tag == "VR") {
                    Cursor.SetCursorType(Cursor.CursorType.ACTION);
                } else if (InputManager.lastObjHit.tag == "Trigger") {
                    Trigger_AM tempTrigger = InputManager.lastObjHit.GetComponent<Trigger_AM>();
                    // The trigger's unlockWithObj is compared against the literal text "null"; any
                    // other value shows the equip cursor.
                    if (tempTrigger != null && tempTrigger.unlockWithObj != "null") {
                        Cursor.SetCursorType(Cursor.CursorType.EQUIP);
                    } else {
                        Cursor.SetCursorType(Cursor.CursorType.ACTION);
                    }
                } else if (InputManager.lastObjHit.tag == "Exits") {
                    if (InputManager.lastObjHit.GetComponent<ExitZoom>() != null) {
                        Cursor.SetCursorType(Cursor.CursorType.ZOOM);
                    } else {
                        Cursor.SetCursorType(Cursor.CursorType.EXIT);
                    }
                } else if (InputManager.lastObjHit.tag == "Talk") {
                    Cursor.SetCursorType(Cursor.CursorType.TALK);
                } else {
                    Cursor.SetCursorType(Cursor.CursorType.DEFAULT);
                }
            }



            //determinazione animazioni gui

            if (guiInstance != null) {
                //animazioni chiusura su over errato. traduzione dalla vecchia gestione.
                if (over_args.prev_over_obj == hintGo) {
                    CloseHint();
                }
                if ((over_args.prev_over_obj == menuGo && over_args.new_over_obj != dataGo) || 
                    (over_args.prev_over_obj == dataGo && over_args.new_over_obj != menuGo)) {

                    CloseMenu();
                }

            }


        }

        // Entering an inventory item starts the delayed label fade-in; leaving one fades that
        // item's renderers out.
        if (over_args.new_over_item != over_args.prev_over_item && guiInstance != null) {
            if (over_args.new_over_item != null && over_args.new_over_item.tag == "InventoryItem") {
                Debug.Log("Testo inventario in");
                StartCoroutine (CheckOnOverText(over_args.new_over_item));
            } else if (over_args.prev_over_item != null && over_args.prev_over_item.tag == "InventoryItem") {
                Debug.Log("Testo inventario Out");

                var hashy2 = iTween.Hash("name", "itemtextend", 
                                         "color", new Color(1, 1, 1, 0),
                                         "time", 0.5f,
                                         "delay", .1f
                                         );
                Renderer[] rends = over_args.prev_over_item.GetComponentsInChildren<Renderer>();
                if (rends != null) {
                    foreach (Renderer r in rends)
                        iTween.ColorTo(r.gameObject, hashy2);
                }
            }
        }

    }

    /// <summary>
    /// Acts only if the same item is still hovered after 0.1 s, so quick passes over items do not
    /// flash their labels. It then fades the hovered item's renderers in, making them visible
    /// first, and fades all the other items out.
    /// </summary>
    public IEnumerator CheckOnOverText (GameObject item) {
        yield return new WaitForSeconds(0.1f);
        if (over_args.new_over_item == item) {
            Debug.Log ("Testo inventario in");
            iTween.StopByName("itemtextstart");
            iTween.StopByName("itemtextend");
            var hashy1 = iTween.Hash("name", "itemtextstart", 
                                     "color", new Color(1, 1, 1, 1),
                                     "time", 0.5f,
                                     "delay", 0.0f
                                     );
            var hashy2 = iTween.Hash("name", "itemtextend", 
                                     "color", new Color(1, 1, 1, 0),
                                     "time", 0.5f,
                                     "delay", 0.1f
                                     );
            foreach (GameObject go in InventoryItemsObjs) {
                if (go == item) {
                    Debug.Log("Testo inventario in");
                    over_args.new_over_item.GetComponentInChildren<TextMesh>().renderer.enabled = true;
                    Renderer[] rends = go.GetComponentsInChildren<Renderer>();
                    foreach (Renderer r in rends) {
                        r.enabled = true;
                        iTween.ColorTo(r.gameObject, hashy1);
                    }
                } else {
                    Renderer[] rends = go.GetComponentsInChildren<Renderer>();
                    if (rends != null) {
                        foreach (Renderer r in rends)
                            iTween.ColorTo(r.gameObject, hashy2);
                    }
                }
            }
        }

    }

    private static void DragStart (DragArgs e) {
        if (DragStarted != null)
            DragStarted(e);
    }

    private static void DragEnd (DragArgs e) {
        if (DragComplete != null)
            DragComplete(e);
    }

    private static void OverDragT (MouseOverArgs e) {
        if (OverDragTarget != null)
            OverDragTarget(e);
    }

    public static void DragStartAttach (DragEvent attach) {
        DragStarted += attach;
    }

    public static void DragStartDetach (DragEvent detach) {
        DragStarted -= detach;
    }

    public static void DragEndAttach (DragEvent attach) {
        DragComplete += attach;
    }

    public static void DragEndDetach (DragEvent detach) {
        DragComplete -= detach;
    }

    public static void OverDragAttach (MouseOver attach) {
        OverDragTarget += attach;
    }

    public static void OverDragDetach (MouseOver detach) {
        OverDragTarget -= detach;
    }



    public static GameObject draggedObj = null;
    public static GameObject repos_dragged = null;
    private static Vector3 dragOfs = Vector3.zero;
    private static Vector3 draggedObj_StartPos = Vector3.zero;
    private static Vector3 repos_dragged_StartPos = Vector3.zero;
    /// <summary>
    /// How far the lifted item moves toward the camera on z while it is dragged: StartDrag
    /// subtracts this from its z.
    /// </summary>
    public static float draggin_z = 2f;
    private DragArgs drag_args;

    /// <summary>
    /// swiftDrag selects the drag style. If the button is still held 0.2 s after pickup,
    /// ConfirmSwiftDrag clears it, and releasing the button drops the item. If the button was
    /// already up, it stays true: the item follows the cursor and drops on the next release, once
    /// swiftDragClick is true. StartDrag refuses to start a new drag while it is true.
    /// </summary>
    public static bool swiftDrag = false;
    private bool swiftDragClick = false;


    private void ConfirmSwiftDrag () {
        if (Input.GetMouseButton(0))
            swiftDrag = false;
        swiftDragClick = true;
    }

    /// <summary>
    /// Lifts an inventory item out of the strip. Its collider is turned off so raycasts pass
    /// through it while it is dragged. The item leaves InventoryItemsObjs and the visible count,
    /// and the remaining items slide together. dragOfs keeps the grab point under the mouse so the
    /// item does not jump.
    /// </summary>
    private void StartDrag (GameObject draggy, Vector3 hitPos) {

        if (swiftDrag == true) {
            return;
        }

        draggy.collider.enabled = false;
        lastObjHit = draggy;
        swiftDrag = true;
        swiftDragClick = false;
        Invoke("ConfirmSwiftDrag",0.2f);
        draggedObj = draggy;
        var hashy2 = iTween.Hash("name", "itemtextend", 
                                 "color", new Color(1, 1, 1, 0),
                                 "time", 0.5f,
                                 "delay", .1f
                                 );

        iTween.ColorTo(draggedObj.GetComponentInChildren<TextMesh>().gameObject, hashy2);

        InventoryItemsObjs.Remove(draggy);

        itemsVisible--;

        drag_args.drag_obj = draggedObj;
        drag_args.target_obj = null;
        draggedObj_StartPos = draggedObj.transform.position;
        Vector3 tempPos = draggedObj.transform.position;
        tempPos.z -= draggin_z;
        draggedObj.transform.position = tempPos;
        dragOfs = hitPos;
        ReposItemsInInventory();
        DragStart(drag_args);
    }

    /// <summary>
    /// Drops the dragged item back into the strip. It is reinserted at the list position that
    /// matches its x, and then the page is refreshed. repos_dragged remembers it until the next
    /// frame without a drag.
    /// </summary>
    private void EndDrag () {
        draggedObj.collider.enabled = true;
        repos_dragged = draggedObj;
        repos_dragged_StartPos = draggedObj_StartPos;
        SearchForPosInInventory(draggedObj);
        ShowAllItems(true);
        ReposItemsInInventory();
        draggedObj = null;
        swiftDrag = false;
        DragEnd(drag_args);
    }

    /// <summary>
    /// Consumes an item that was used on a target: it is removed and destroyed, and its logic
    /// element becomes inactive and done. Destroy is deferred to the end of the frame, so
    /// dragGo.name can still be read after the call. FindItemInLogic must find the item.
    /// </summary>
    public static void DragSuccess (GameObject dragGo) {
        InventoryItemsObjs.Remove(dragGo);
        Destroy(dragGo);
        Cursor.SetCursorType(Cursor.CursorType.DEFAULT);
        Ariel.Play("oggettoInventario_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
        LogicElement le = LogicManager.FindItemInLogic(dragGo.name);
        le.active = false;
        le.done = true;
        _instance.ShowAllItems(true);
        ReposItemsInInventory();
        draggedObj = null;
        repos_dragged = null;
    }

    public static void RemoveItemFromInventory (GameObject dragGo) {
        InventoryItemsObjs.Remove(dragGo);
        Destroy(dragGo);
        _instance.ShowAllItems(true);
        ReposItemsInInventory();
    }

    /// <summary>
    /// The first hit tagged InventoryItem starts a drag, with the grab offset taken as the hit
    /// point minus the item position. Otherwise, a click outside the HO layer, while nothing is
    /// dragged and InputManager's hit is not an Item, closes the inventory.
    /// </summary>
    private void CheckDrag () { // usato da gui. uguale a inputmanager

        foreach (RaycastHit r in hits) {
            if (r.collider.gameObject.tag == "InventoryItem") {
                StartDrag(r.collider.gameObject, r.point - r.collider.gameObject.transform.position);
                return;
            }
        }

        if (inventory != null && InputManager.currentLayer.value != LayerMask.NameToLayer("HO")
            && (draggedObj == null && swiftDrag == false)) {
            if (InputManager.lastObjHit == null || InputManager.lastObjHit.tag != "Item") {
                StartCoroutine("CloseInventory");
            }
        }
    }

    /// <summary>
    /// Handles a left-button press on the GUI. Hits are checked in array order, and the first match
    /// handles the click. A data-panel hit acts as a menu hit when the menu is also under the
    /// pointer; otherwise the first click opens the menu and the second opens the data window. The
    /// page buttons set firstItemIndex to 0 or 7. When nothing matches, CheckDrag runs.
    /// </summary>
    private void CheckGui () {
        foreach (RaycastHit r in hits) {
            if (r.collider.gameObject == hintGo) {
                Debug.Log(isHintOpen);
                if (!isHintOpen) {
                    OpenHint();
                } else {
                    Debug.Log("----- USING HINT ----");
                    UseHint();
                }
                return;
            }
            if (r.collider.gameObject == menuGo){
                Debug.Log(isMenuOpen);
                if (!isMenuOpen) {
                    OpenMenu();
                } else {
                    Debug.Log("----- USING MENU ----");
                    HOEngine._instance.OpenInGameMenu();
                }
                return;
            }
            if (r.collider.gameObject == dataGo) {
                foreach (RaycastHit r2 in hits) {
                    if (r2.collider.gameObject == menuGo){
                        Debug.Log("----- BLOCKING DATA ----");
                        if (!isMenuOpen) {
                            OpenMenu();
                        } else {
                            Debug.Log("----- USING MENU ----");
                            HOEngine._instance.OpenInGameMenu();
                        }
                        return;
                    }
                }
                if (!isMenuOpen) {
                    OpenMenu();
                } else {
                    Debug.Log("----- USING DATA ----");
                    OpenData();
                }
                return;
            }
            Debug.Log(isInventoryOpen);
            if (!isInventoryLocked) {
                if (!isInventoryOpen && r.collider.gameObject == inventory) {
                    OpenInventory();
                    return;
                }
            }
            if (r.collider.gameObject == inventoryBackGo) {
                Debug.Log("yeyeye");
                firstItemIndex = 0;
                ShowAllItems(true);
                ReposItemsInInventory();
                return;
            }
            if (r.collider.gameObject == inventoryForwardGo) {
                Debug.Log("yayaya");
                firstItemIndex = 7;
                ShowAllItems(true);
                ReposItemsInInventory();
                return;
            }
        }
        CheckDrag();

    }

    private void CheckMouseOverDragTarget () {
    }

    private void CheckRaycastHitDragTarget () {
    }

    /// <summary>
    /// The mouse position is converted through the GUI camera and the grab offset is removed. The
    /// item keeps its lifted z, so only x and y follow the pointer.
    /// </summary>
    private void DragUpdate () {


        if (draggedObj != null) {

            Vector3 posMouseOfs = guiCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 
                                                                           Input.mousePosition.y
                                                                           , 0f));
            posMouseOfs -= dragOfs;
            posMouseOfs.z = draggedObj.transform.position.z;
            draggedObj.transform.position = posMouseOfs;

        } else {
            repos_dragged = null;
        }
    }

    /// <summary>
    /// Rebuilds the inventory from the act's active items. Each item is named after its id, which
    /// the later logic lookups use, and its sprite is chosen by that id. Mathf.Min over a
    /// one-element array is just the count, so every item is parented to the slots at scale 0.4. It
    /// relies on _instance and on InitGui having found the slots and page buttons.
    /// </summary>
    public static void InitInventory (){
        foreach (GameObject go in InventoryItemsObjs) {
            Destroy(go);
        }

        InventoryItemsObjs = new List<GameObject>();

        GameObject tempItem;
        tk2dSprite tempS;
        foreach (InventoryItem i in LogicManager.ActInventoryItemList) {
            if (i.active) {
                tempItem = Instantiate(inventoryItemTemplate) as GameObject;
                tempItem.name = i.id;
                tempItem.GetComponentInChildren<TextMesh>().text = TranslationManager.GetTranslatedName(i.id);
                InventoryItemsObjs.Add(tempItem);
                tempS = tempItem.GetComponent<tk2dSprite>();
                tempS.spriteId = tempS.GetSpriteIdByName(i.id);
            }
        }

        for (int i = 0; i < Mathf.Min(new int[]{InventoryItemsObjs.Count}); i++) {
            InventoryItemsObjs[i].transform.localScale = new Vector3(0.4f,0.4f,1f);
            InventoryItemsObjs[i].transform.parent = itemSlots.transform;
            InventoryItemsObjs[i].transform.localPosition = Vector3.zero;
        }

        _instance.ShowAllItems(true);
        ReposItemsInInventory();
    }

    /// <summary>
    /// Flies a scene object into the inventory. The copy's collider stays off until GiveItemDelayed
    /// turns it on, so it cannot be clicked in flight. Once there are more than 7 items the page
    /// jumps to 7, and the target slot is Count - (1 + firstItemIndex); for example, 9 items on
    /// page 7 go to slot 1.
    /// </summary>
    public void GiveItem(GameObject _item) {

        OpenInventory();

        GameObject tempItem;
        tempItem = Instantiate(inventoryItemTemplate) as GameObject;
        tempItem.collider.enabled = false;
        tempItem.name = _item.name;
        LogicElement le = LogicManager.FindItemInLogic(_item.name);
        if (le != null) {
            tempItem.GetComponentInChildren<TextMesh>().text = TranslationManager.GetTranslatedName(le.id);
        }
        InventoryItemsObjs.Add(tempItem);

        if (InventoryItemsObjs.Count > 7) {
            firstItemIndex = 7;
        }


        _instance.ShowAllItems(true);

        tk2dSprite tempS = tempItem.GetComponent<tk2dSprite>();
        tempS.spriteId = tempS.GetSpriteIdByName(_item.name);

        tempItem.transform.localScale = new Vector3(0.2f,0.2f,2f);
        tempItem.transform.position = new Vector3(_item.renderer.bounds.center.x,
                                                  _item.renderer.bounds.center.y,
                                                  -5f);

        var hashy = iTween.Hash("name", "giveItem",
                                "position", GetItemPosInInventory(InventoryItemsObjs.Count - (1+firstItemIndex)),
                                "delay", 0.0f, 
                                "time", 1.2f,
                                "easetype", iTween.EaseType.easeInBack);
        // The move lasts 1.2 s, but GiveItemDelayed stops all tweens named giveItem after 1 s.
        // ReposItemsInInventory then moves the item into its slot.
        iTween.MoveTo(tempItem, hashy);

        var hashy2 = iTween.Hash("name", "giveItem",
                                 "scale", new Vector3(.4f,.4f,1f),
                                 "delay", 0.0f, 
                                 "time", 1f,
                                 "easetype", iTween.EaseType.easeInBack);
        iTween.ScaleTo(tempItem, hashy2);
        Destroy(_item);
        StartCoroutine(GiveItemDelayed(tempItem));
    }

    /// <summary>
    /// Same flight as the GameObject overload, but it starts from the fixed point (0, 1, -5), opens
    /// the inventory only while the GUI is shown, and marks the item's logic element active, so
    /// FindItemInLogic must find it.
    /// </summary>
    public void GiveItem(string _item) {

        if (!isGuiHidden) {
            OpenInventory();
        }

        GameObject tempItem;
        tempItem = Instantiate(inventoryItemTemplate) as GameObject;
        tempItem.collider.enabled = false;
        tempItem.name = _item;
        LogicElement le = LogicManager.FindItemInLogic(_item);
        if (le != null) {
            tempItem.GetComponentInChildren<TextMesh>().text = TranslationManager.GetTranslatedName(le.id);
        }
        InventoryItemsObjs.Add(tempItem);

        if (InventoryItemsObjs.Count > 7) {
            firstItemIndex = 7;
        }

        _instance.ShowAllItems(true);
        ReposItemsInInventory();

        tk2dSprite tempS = tempItem.GetComponent<tk2dSprite>();
        tempS.spriteId = tempS.GetSpriteIdByName(_item);

        tempItem.transform.localScale = new Vector3(0.2f,0.2f,2f);
        tempItem.transform.position = new Vector3(0,1,-5f);

        var hashy = iTween.Hash("name", "giveItem",
                                "position", GetItemPosInInventory(InventoryItemsObjs.Count - (1+firstItemIndex)),
                                "delay", 0.0f, 
                                "time", 1.2f,
                                "easetype", iTween.EaseType.easeInBack);
        iTween.MoveTo(tempItem, hashy);

        var hashy2 = iTween.Hash("name", "giveItem",
                                 "scale", new Vector3(.4f,.4f,1f),
                                 "delay", 0.0f, 
                                 "time", 1f,
                                 "easetype", iTween.EaseType.easeInBack);
        iTween.ScaleTo(tempItem, hashy2);


        LogicManager.FindItemInLogic(_item).active = true;

        StartCoroutine(GiveItemDelayed(tempItem));
    }

    /// <summary>
    /// After 1 s it stops the flight, enables the item's collider and reports the item to
    /// LogicManager. It then reparents every item under the slots at scale 0.4 and refreshes the
    /// page.
    /// </summary>
    public IEnumerator GiveItemDelayed(GameObject _item) {

        yield return new WaitForSeconds(1f);

        iTween.StopByName("giveItem");

        if (_item != null && _item.collider != null) {
            _item.collider.enabled = true;
        }
        GameObject.Find("LogicManager").GetComponent<LogicManager>().GiveItemSuccess(_item);

        for (int i = 0; i < Mathf.Min(new int[]{InventoryItemsObjs.Count}); i++) {
            InventoryItemsObjs[i].transform.localScale = new Vector3(.4f,.4f,1f);
            InventoryItemsObjs[i].transform.parent = itemSlots.transform;

        }
        _instance.ShowAllItems(true);
        ReposItemsInInventory();

    }

    /// <summary>
    /// Walks the shown page and inserts before the first active item lying to the right of the
    /// dropped one, or else after the last index checked. For example, with items at x = -1, 0, 1
    /// on page 0, a drop at x = 0.5 is inserted at index 2.
    /// </summary>
    private static void SearchForPosInInventory(GameObject addGo) {

        int i = firstItemIndex;
        for (; i < Mathf.Min(InventoryItemsObjs.Count, firstItemIndex+itemsVisible); i++) {
            if (InventoryItemsObjs[i].activeInHierarchy) {
                if (InventoryItemsObjs[i].transform.position.x > addGo.transform.position.x) {
                    InventoryItemsObjs.Insert(i , addGo);
                    return;
                }
            }
        }
        InventoryItemsObjs.Insert(i,addGo);
    }

    /// <summary>
    /// The step between slots is a tenth of the slot collider's width plus 0.075, and the row is
    /// centred on the collider. For example, with a width of 5 the step is 0.575; with 3 items on
    /// page 0, min(2, 2) = 2, so slots 0 to 2 get x = c - 0.575, c and c + 0.575.
    /// </summary>
    public static Vector3 GetItemPosInInventory (int iItem) {
        Vector3 tempPos = Vector3.zero;
        tempPos.x = itemSlots.collider.bounds.center.x;

        float spriteDimension = itemSlots.collider.bounds.size.x/10;
        float spaceBetweenItems = 0.075f;

        tempPos.x = itemSlots.collider.bounds.center.x - (spaceBetweenItems + spriteDimension) * (Mathf.Min(InventoryItemsObjs.Count - (1f+firstItemIndex), firstItemIndex + itemsVisible - 1f) / 2f) + (spaceBetweenItems + spriteDimension) * iItem;
        return tempPos;
    }

    /// <summary>
    /// Tweens each shown item to its slot in local space under the slots parent, after stopping the
    /// previous repositioning. The back arrow lights on any page after the first, and the forward
    /// arrow lights when more than 7 items follow firstItemIndex.
    /// </summary>
    public static void ReposItemsInInventory () {
        iTween.StopByName("items_tween");
        for (int i = firstItemIndex; i < Mathf.Min(firstItemIndex + itemsVisible, InventoryItemsObjs.Count); i++) {
            InventoryItemsObjs[i].transform.localScale = new Vector3(.4f,.4f,1f);
            var hashy = iTween.Hash("name", "items_tween",
                                    "position", GetItemPosInInventory(i - firstItemIndex),
                                    "time", 0.5f, 
                                    "islocal", true);
            iTween.MoveTo(InventoryItemsObjs[i], hashy);
        }
        if (firstItemIndex > 0) {
            _instance.inventoryBackGo.GetComponent<tk2dSprite>().SetSprite("inventario_back_on");
        } else {
            _instance.inventoryBackGo.GetComponent<tk2dSprite>().SetSprite("inventario_back_off");
        }

        if (InventoryItemsObjs.Count > firstItemIndex + 7) {
            _instance.inventoryForwardGo.GetComponent<tk2dSprite>().SetSprite("inventario_forward_on");
        } else {
            _instance.inventoryForwardGo.GetComponent<tk2dSprite>().SetSprite("inventario_forward_off");
        }
    }

    /// <summary>
    /// Items outside the page [firstItemIndex, firstItemIndex + 7) are always deactivated, and
    /// items on the page follow show. For example, 10 items on page 7 leave indices 7 to 9 active
    /// and itemsVisible at 3. ShowAllItems(false) leaves itemsVisible at 0, and the page arrows'
    /// renderers and colliders follow show.
    /// </summary>
    public void ShowAllItems(bool show) {
        itemsVisible = 0;
        for (int i = 0; i < InventoryItemsObjs.Count; i++) {
            if (i >= firstItemIndex && i < firstItemIndex + 7) {
                InventoryItemsObjs[i].active = show;
                if (show) itemsVisible++;
            } else {
                InventoryItemsObjs[i].active = false;
            }
        }
        _instance.inventoryBackGo.renderer.enabled = show;
        _instance.inventoryForwardGo.renderer.enabled = show;

        if (_instance.inventoryBackGo.collider != null) {
            _instance.inventoryBackGo.collider.enabled = show;
        }
        if (_instance.inventoryForwardGo.collider != null) {
            _instance.inventoryForwardGo.collider.enabled = show;
        }
    }
    #endregion

    void Update () {
        // The GUI handles the frame first, and InputManager's update runs after it.
        InterfaceUpdate();
        InputManager._instance.InputUpdate();
    }

    void InterfaceUpdate () {
        // The cursor is moved before the raycast check, so it keeps following the mouse even while
        // GUI raycasts are off.
        cursor.transform.position = guiCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.2f));

        if (!raycastEnabled) {
            return;
        }

        // Raycasting, hover detection, the recharge check and drag movement happen only while the
        // left button is down or released this frame, or while an item is being dragged.
        if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0) || draggedObj != null) {

            RaycastUpdate(100);
            if (draggedObj == null) {
                CheckMouseOver();
                CheckRaycastHitPriority();
            } else {
                CheckRaycastHitPriority();
                CheckMouseOverDragTarget();
                CheckRaycastHitDragTarget();
            }
            if (isHintRecharging && gemmaGo != null) {
                // The gem's _Slide value is the fraction of the period that has passed; for
                // example, 30 s into a 60 s period gives 0.5. Because this is checked only on
                // raycast frames, a finished period waits for the next click before it refills.
                gemmaGo.renderer.material.SetFloat("_Slide", (Time.time - hintTimer)/(currentHintRechargeTimer));
                if ((Time.time - hintTimer) > currentHintRechargeTimer) {
                    RechargeHint();
                }
            }
            DragUpdate();

            args.mouse_pos = Input.mousePosition;
            // RaycastHit sets lastRaycastHitIdx to lastObjHit's place in this frame's hits.
            if (lastObjHit != null && draggedObj == null && RaycastHit(lastObjHit)) {
                args.hit_obj = lastObjHit;
                args.hit_pos = hits[lastRaycastHitIdx].point;
            }
            else {
                args.hit_obj = null;
                args.hit_pos = Vector3.zero;
            }
        }

        if (Input.GetMouseButtonDown(0)) {
            // GUI click handling runs before Pressed0 is raised, and the event is raised even when
            // the click hit a GUI panel.
            CheckGui();
            MouseButton0Pressed(args);
        }
        if (Input.GetMouseButtonDown(1)) {
            MouseButton1Pressed(args);
        }

        if (Input.GetMouseButtonUp(0)) {
            // A normal press-drag drops on release. A click-started drag drops only on a release
            // after ConfirmSwiftDrag has set swiftDragClick. CancelInvoke stops a pending
            // confirmation from running after the drop.
            if (swiftDrag == false && draggedObj != null){
                CancelInvoke("ConfirmSwiftDrag");
                EndDrag();
            }
            else if (swiftDragClick && swiftDrag && draggedObj) {
                CancelInvoke("ConfirmSwiftDrag");
                EndDrag();
            }

            MouseButton0Released(args);
        }
        if (Input.GetMouseButtonUp(1)) {
            MouseButton1Released(args);
        }
    }
}
