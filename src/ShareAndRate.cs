/*
 * Opens the Android store page for rating, and shares a promotional image with text through an
 * Android send intent. Sharing copies part of ShareImageBJ into a JPEG under persistentDataPath,
 * then builds the intent through the Java bridge and starts it from Unity's current activity, so
 * this path relies on Android Java classes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShareAndRate : MonoBehaviour {

    [SerializeField]
    private string androidAppId;

    [SerializeField]
    private string iosAppID;



    public Texture2D ShareImageBJ;

    private string SUBJECT = "LEGEND BRUCELEE - AMAZING GAME";
    private string TITLE = "LEGEND BRUCELEE - AMAZING GAME";
    private string TEXT = string.Empty;


    public void RateMe()
    {
        Application.OpenURL("market://details?id=" + androidAppId);
    }

    IEnumerator ShareImageWithText()
    {
        // Waiting for the end of the frame lets the coroutine continue only after this frame's
        // rendering has finished.
        yield return new WaitForEndOfFrame();

        // Create a Texture2D from the share image
        Texture2D tex = new Texture2D(1024, 500, TextureFormat.RGB24, false);
        // ShareImageBJ must be readable and at least 1024 by 500 pixels; the bottom-left region of
        // that size is copied.
        tex.SetPixels(ShareImageBJ.GetPixels(0, 0, 1024, 500));
        tex.Apply();

        //convert to jpg
        byte[] bytes = tex.EncodeToJPG();
        // The JPEG bytes are already copied out, so the temporary texture is freed before the file
        // work.
        Destroy(tex);


        // Save to persistend Location
        string path = Application.persistentDataPath + "/share.jpg";

        // Deleting first makes each share replace the previous image at the same path.
        if (System.IO.File.Exists(path))
        {
            System.IO.File.Delete(path);
        }

        System.IO.File.WriteAllBytes(path, bytes);

        TEXT = "What about you? \n Install to play now:\n https://play.google.com/store/apps/details?id=" + androidAppId;


        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        //Add Action, Type, Subject, Title
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "image/*");


        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), SUBJECT);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), TITLE);

        //Add text
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), TEXT);

        //create URI object

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaClass fileClass = new AndroidJavaClass("java.io.File");
        AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", path);
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile", fileObject);

        //Check file exist
        bool fileExist = fileObject.Call<bool>("exists");
        Debug.Log("File exist : " + fileExist);

        // Without the file, the intent still goes out with subject, title and text but no image.
        if (fileExist)
        {
            //put image
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        }

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        //start activity
        currentActivity.Call("startActivity", intentObject);
    }

    public void ShareBJ()
    {
        StartCoroutine(ShareImageWithText());
    }


}
