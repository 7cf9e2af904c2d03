/*
 * Queues notification popups and shows them one at a time over a filter overlay. NotificationCall
 * picks a prefab by type, builds an inactive box, moves the caller's Text, Image or Button objects
 * into it and enqueues it. Update shows the queue head whenever nothing is displayed. NotifClosed,
 * called from a popup's close or yes handler, removes and destroys the head, then shows the next
 * popup or hides the filter once the queue is empty. Start passes this center to the GameData
 * found on the "DATA"-tagged object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NotificationHandling : MonoBehaviour
{

    /// <summary>
    /// Overlay shown with each popup and hidden only when the queue becomes empty.
    /// </summary>
    public GameObject           notifFilter;
    /// <summary>
    /// Activated when a popup is shown if it isn't already active in the hierarchy; nothing in this
    /// class deactivates it.
    /// </summary>
    public GameObject           notifBlock;
    /// <summary>
    /// Created in Start; the head is the popup on screen, or the next one to be shown.
    /// </summary>
    public Queue<GameObject>    notifQueue;
    /// <summary>
    /// Set false when a notification is requested and true after one is closed.
    /// </summary>
    public bool                 screen;

    private GameData            data;
    /// <summary>
    /// True while the queue head is on screen; it stops Update from displaying the head again every
    /// frame.
    /// </summary>
    private bool                notifDisplayed;

    /// <summary>
    /// One piece of popup content: typeref 0 is read as a Text, 1 as an Image, 2 as a Button; any
    /// other value is skipped when the box is built.
    /// </summary>
    public struct              NotificationElem
    {
        public int              typeref;
        public GameObject       elem;

        public NotificationElem(int val, GameObject obj)
        {
            typeref = val;
            elem = obj;
        }
    };

    /************
     * START METHODS
     * *********/

    // Use this for initialization
    void                        Start()
    {
        notifDisplayed = false;
        data = GameObject.FindGameObjectWithTag("DATA").GetComponent<GameData>();
        data.RefreshNotifCenter(this);
        notifQueue = new Queue<GameObject>();
    }

    // Update is called once per frame
    void                        Update()
    {
        // Only acts when nothing is shown, so a popup queued while another is up waits until
        // NotifClosed.
        if (notifDisplayed == false && notifQueue.Count != 0)
            DisplayTopNotif();
    }

    /************
     * PRIVATE SECTION
     * *********/

    void                        DisplayTopNotif()
    {
        GameObject              popup;

        // Peek rather than Dequeue: the popup stays at the head until NotifClosed removes and
        // destroys it.
        popup = notifQueue.Peek();
        popup.SetActive(true);
        if (notifBlock.activeInHierarchy == false)
            notifBlock.SetActive(true);
        notifFilter.SetActive(true);
        notifDisplayed = true;
    }

    /************
     * PUBLIC SECTION
     * *********/

    public void                 NotificationCall(List<NotificationElem> list, int boxWidth, int boxHeight,
        int notificationType = 0, toExecuteIfYes func = null)
    {
        // Example: type 1 with a callback builds a question box; type 1 with a null callback falls
        // back to a classic box; any type other than 0, 1 or 2 builds nothing and leaves the
        // list's objects where they are.
        screen = false;
        switch (notificationType)
        {
            case 0:
                CreateClassicNotif(list, boxWidth, boxHeight);
                break;
            case 1:
                if (func != null)
                    CreateQuestionNotif(list, boxWidth, boxHeight, func);
                else
                    CreateClassicNotif(list, boxWidth, boxHeight);
                break;
            case 2:
                CreateBaseEmptyNotif(list, boxWidth, boxHeight);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Instantiates the classic prefab under this object's first child, sizes that prefab's first
    /// child (the content box) to boxWidth by boxHeight, centers both and moves each list element
    /// into the content box.
    /// </summary>
    void                        CreateClassicNotif(List<NotificationElem> list, int boxWidth,
        int boxHeight)
    {
        GameObject              nbox;
        RectTransform           box;
        RectTransform           rect;
        float                   oldposx, oldposy;

        nbox = Instantiate(Resources.Load("Prefabs/GUI/NotifBoxClassic")) as GameObject;
        box = nbox.transform.GetChild(0).GetComponent<RectTransform>();

        // SetParent keeps the world position by default, so the anchored position is reset to the
        // center right after.
        nbox.transform.SetParent(transform.GetChild(0));
        nbox.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);

        box.sizeDelta = new Vector2(boxWidth, boxHeight);
        box.anchoredPosition = new Vector3(0, 0, 0);

        // Built inactive so nothing appears until DisplayTopNotif activates it at the head of the
        // queue.
        nbox.SetActive(false);
        foreach (NotificationElem elem in list)
        {
            switch (elem.typeref)
            {
                case 0:
                    Text        txt = elem.elem.GetComponent<Text>();
                    rect = txt.GetComponent<RectTransform>();
                    // The caller's anchored position is saved before reparenting and restored
                    // after, since SetParent keeps world position; e.g. a text set at (0, 75) ends
                    // 75 units above the box center.
                    oldposx = rect.anchoredPosition.x;
                    oldposy = rect.anchoredPosition.y;
                    txt.transform.SetParent(box);
                    txt.GetComponent<RectTransform>().anchoredPosition = new Vector2(oldposx, oldposy);
                    break;
                case 1:
                    Image       img = elem.elem.GetComponent<Image>();
                    rect = img.GetComponent<RectTransform>();
                    oldposx = rect.anchoredPosition.x;
                    oldposy = rect.anchoredPosition.y;
                    img.transform.SetParent(box);
                    img.GetComponent<RectTransform>().anchoredPosition = new Vector2(oldposx, oldposy);
                    break;
                case 2:
                    Button     btn = elem.elem.GetComponent<Button>();
                    rect = btn.GetComponent<RectTransform>();
                    oldposx = rect.anchoredPosition.x;
                    oldposy = rect.anchoredPosition.y;
                    btn.transform.SetParent(box);
                    btn.GetComponent<RectTransform>().anchoredPosition = new Vector2(oldposx, oldposy);
                    break;
                default:
                    break;
            }
        }

        // Scale is reset to 1 because reparenting keeps world scale, which can leave the box
        // scaled relative to its new parent.
        nbox.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        // Only queued here; Update shows it once every earlier popup has been closed.
        notifQueue.Enqueue(nbox);
    }

    /// <summary>
    /// Same build as the classic box with the question prefab, after which func is passed to the
    /// box's NotifQuestionBehaviour so its yes button can run it.
    /// </summary>
    void                        CreateQuestionNotif(List<NotificationElem> list, int boxWidth,
        int boxHeight, toExecuteIfYes func)
    {
        GameObject              nbox;
        RectTransform           box;
        RectTransform           rect;
        float                   oldposx, oldposy;

        nbox = Instantiate(Resources.Load("Prefabs/GUI/NotifBoxQuestion")) as GameObject;
        box = nbox.transform.GetChild(0).GetComponent<RectTransform>();

        nbox.transform.SetParent(transform.GetChild(0));
        nbox.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);

        box.sizeDelta = new Vector2(boxWidth, boxHeight);
        box.anchoredPosition = new Vector3(0, 0, 0);

        nbox.SetActive(false);
        foreach (NotificationElem elem in list)
        {
            switch (elem.typeref)
            {
                case 0:
                    Text        txt = elem.elem.GetComponent<Text>();
                    rect = txt.GetComponent<RectTransform>();
                    oldposx = rect.anchoredPosition.x;
                    oldposy = rect.anchoredPosition.y;
                    txt.transform.SetParent(box);
                    txt.GetComponent<RectTransform>().anchoredPosition = new Vector2(oldposx, oldposy);
                    break;
                case 1:
                    Image       img = elem.elem.GetComponent<Image>();
                    rect = img.GetComponent<RectTransform>();
                    oldposx = rect.anchoredPosition.x;
                    oldposy = rect.anchoredPosition.y;
                    img.transform.SetParent(box);
                    img.GetComponent<RectTransform>().anchoredPosition = new Vector2(oldposx, oldposy);
                    break;
                case 2:
                    Button     btn = elem.elem.GetComponent<Button>();
                    rect = btn.GetComponent<RectTransform>();
                    oldposx = rect.anchoredPosition.x;
                    oldposy = rect.anchoredPosition.y;
                    btn.transform.SetParent(box);
                    btn.GetComponent<RectTransform>().anchoredPosition = new Vector2(oldposx, oldposy);
                    break;
                default:
                    break;
            }
        }

        // The question prefab needs a NotifQuestionBehaviour on its root, or GetComponent returns
        // null here.
        nbox.GetComponent<NotifQuestionBehaviour>().setupFunc(func);
        nbox.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        notifQueue.Enqueue(nbox);
    }

    /// <summary>
    /// Same build as the classic box with the base-empty prefab and no callback.
    /// </summary>
    void                        CreateBaseEmptyNotif(List<NotificationElem> list, int boxWidth,
        int boxHeight)
    {
        GameObject              nbox;
        RectTransform           box;
        RectTransform           rect;
        float                   oldposx, oldposy;

        nbox = Instantiate(Resources.Load("Prefabs/GUI/NotifBoxBaseEmpty")) as GameObject;
        box = nbox.transform.GetChild(0).GetComponent<RectTransform>();

        nbox.transform.SetParent(transform.GetChild(0));
        nbox.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);

        box.sizeDelta = new Vector2(boxWidth, boxHeight);
        box.anchoredPosition = new Vector3(0, 0, 0);

        nbox.SetActive(false);
        foreach (NotificationElem elem in list)
        {
            switch (elem.typeref)
            {
                case 0:
                    Text        txt = elem.elem.GetComponent<Text>();
                    rect = txt.GetComponent<RectTransform>();
                    oldposx = rect.anchoredPosition.x;
                    oldposy = rect.anchoredPosition.y;
                    txt.transform.SetParent(box);
                    txt.GetComponent<RectTransform>().anchoredPosition = new Vector2(oldposx, oldposy);
                    break;
                case 1:
                    Image       img = elem.elem.GetComponent<Image>();
                    rect = img.GetComponent<RectTransform>();
                    oldposx = rect.anchoredPosition.x;
                    oldposy = rect.anchoredPosition.y;
                    img.transform.SetParent(box);
                    img.GetComponent<RectTransform>().anchoredPosition = new Vector2(oldposx, oldposy);
                    break;
                case 2:
                    Button      btn = elem.elem.GetComponent<Button>();
                    rect = btn.GetComponent<RectTransform>();
                    oldposx = rect.anchoredPosition.x;
                    oldposy = rect.anchoredPosition.y;
                    btn.transform.SetParent(box);
                    btn.GetComponent<RectTransform>().anchoredPosition = new Vector2(oldposx, oldposy);
                    break;
                default:
                    break;
            }
        }

        nbox.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        notifQueue.Enqueue(nbox);
    }

    /// <summary>
    /// Removes the head, which is the popup being shown, and displays the next one at once if any
    /// remain; e.g. with three queued, closing leaves two and shows the new head.
    /// </summary>
    public void                 NotifClosed()
    {
        GameObject              popup;

        // Dequeue on an empty queue throws InvalidOperationException, so this expects a popup to
        // be queued.
        popup = notifQueue.Dequeue();
        if (notifQueue.Count > 0)
            DisplayTopNotif();
        // When another popup was just displayed, notifDisplayed stays true; otherwise clearing it
        // lets Update show later arrivals.
        if (notifQueue.Count == 0)
        {
            notifFilter.SetActive(false);
            notifDisplayed = false;
        }
        // Destroyed after the next popup is activated; Unity applies Destroy at the end of the
        // frame.
        Destroy(popup);
        screen = true;
    }

    public bool                 isNotifEmpty()
    {
        // True when no popup is queued or showing.
        return (notifQueue.Count == 0) ? true : false;
    }
}
