/*
 * Test screen for the in-app store controller. One second after the component is enabled, it
 * registers five product ids with display names and subscribes to purchase and restore events. The
 * four buttons start purchases of three of those products or a restore, and each callback only
 * prints its result. OnDisable removes the same four handlers that setup adds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KTInAppTestCS : MonoBehaviour
{

    void Start ()
    {

    }

void OnGUI()
{

    if (GUI.Button(new Rect(100, 100, 100, 50), "Remove Ads"))
    {

        // The id passed here has to be one of those registered in SetupInAppIds.
        KTInApp.SharedController().Purchase("com.sampledev.thedarkshadow.removeads");//IDInApp

    }
    if (GUI.Button(new Rect(100, 200, 100, 50), "1200 KT"))
    {

        KTInApp.SharedController().Purchase("com.sampledev.thedarkshadow.1200KTions");

    }

    if (GUI.Button(new Rect(100, 300, 100, 50), "Restore"))
    {

        // Restored products arrive through RestoreSuccessful, and a failed restore arrives through
        // RestoreFailed.
        KTInApp.SharedController().RestorePurchases();

    }
    if (GUI.Button(new Rect(100, 400, 100, 50), "550 KT"))
    {

        KTInApp.SharedController().Purchase("com.sampledev.thedarkshadow.550KTions");

    }
}

    void OnEnable ()
    {
       StartCoroutine(SetupInAppIds());
    }

    void OnDisable ()
    {
        // Unsubscribing balances the subscription made in SetupInAppIds, so re-enabling the
        // component does not leave the handlers attached twice.
        KTInApp.SharedController().KTPurchaseSuccessful -= PurchaseSuccessful;
        KTInApp.SharedController().KTPurchaseFailed -= PurchaseFailed;
		
        KTInApp.SharedController().KTRestorePurchaseSuccessful -= RestoreSuccessful;
        KTInApp.SharedController().KTRestorePurchaseFailed -= RestoreFailed;
    }

    IEnumerator SetupInAppIds ()
    {
        yield return new WaitForSeconds(1f);
        // The two arrays are matched by position, so inappIds[i] is shown as names[i].
        string[] inappIds = {"com.sampledev.thedarkshadow.removeads", "com.sampledev.thedarkshadow.1200KTions", "com.sampledev.thedarkshadow.200KTions", "com.sampledev.thedarkshadow.weapon2", "com.sampledev.thedarkshadow.550KTions"};//idinapp

        string[] names = {"Remove Ads", "1200 KTions", "200 KTions", "Weapon 2", "550 KTions"};//NameInApp
        KTInApp.SharedController().InitializeInApps(inappIds, names, true , true);
        KTInApp.SharedController().KTPurchaseSuccessful += PurchaseSuccessful;
        KTInApp.SharedController().KTPurchaseFailed += PurchaseFailed;
        KTInApp.SharedController().KTRestorePurchaseSuccessful += RestoreSuccessful;
        KTInApp.SharedController().KTRestorePurchaseFailed += RestoreFailed;
    }


    void PurchaseSuccessful (string productId)
    {
        print ("purchase success of " + productId);
    }

    void PurchaseFailed (string error)
    {
        print ("purchase failed with error " + error);
    }

    void RestoreFailed (string error)
    {
        print ("restore failed with error " + error);
    }

    void RestoreSuccessful (string productId)
    {
        print ("restore success of " + productId);
    }
}
