using UnityEngine.UI;
using UnityEngine;

public class RestoreButton : MonoBehaviour
{

    private IAPManager      iap;

	// Use this for initialization
	void        Start()
	{
	    iap = GameObject.FindGameObjectWithTag("IAP").GetComponent<IAPManager>();

        // The listener is added in code, so the button needs no inspector binding. Do not also
        // bind one there, or the restore would run twice.
        GetComponent<Button>().onClick.AddListener(delegate{Call();});
	}

	// Update is called once per frame
	void        Update()
	{
	}

	void        Call()
	{
        iap.RestorePurchases();
	}
}
