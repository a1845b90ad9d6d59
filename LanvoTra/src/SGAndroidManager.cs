/*
 * Bridges Unity to a Java ContactManager object to read the device's phone number. Init must run
 * first. It takes the current activity from UnityPlayer and constructs ContactManager with the
 * string "SGAndroidManager" and that activity. GetPhoneNumber then calls the Java side through the
 * typed CallFunction, which logs any exception and returns the default value instead.
 */
using UnityEngine;
using System;

public class SGAndroidManager : TSingleton<SGAndroidManager>
{
	private AndroidJavaObject unityPlayer;
	private AndroidJavaObject currentActivity;
    private AndroidJavaObject contactManager;

    private bool isInit = false;

    protected override void Awake()
    {
        // The count includes this object, so every copy after the first destroys itself.
        if (FindObjectsOfType<SGAndroidManager>().Length > 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }

	public void Init() {
        // isInit is set only after all three Java objects are obtained, so a failed Init can be
        // attempted again.
        if (isInit)
        {
            return;
        }

        unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (unityPlayer != null)
		{
            Debug.Log("com.unity3d.player.UnityPlayer");
            currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            if (currentActivity != null)
			{
                Debug.Log("currentActivity");
                contactManager = new AndroidJavaObject("com.garvibex.unity.ContactManager", new object[] { "SGAndroidManager", currentActivity });
				if (contactManager != null)
				{
                    Debug.Log("ContactManager");
					isInit = true;
				}
				else
				{
					Debug.Log("ContactManager null");
				}		
			}
			else
			{
				Debug.Log("currentActivity null");
			}
		}
		else
		{
			Debug.Log("com.unity3d.player.UnityPlayer null");
		}
	}

	/// <summary>
	/// Releases the JNI references held for the player class, the activity and ContactManager.
	/// </summary>
	private void Destroy()
	{
		if (unityPlayer != null)
			unityPlayer.Dispose();
		if (currentActivity != null)
			currentActivity.Dispose();
        if (contactManager != null)
            contactManager.Dispose();
	}

    private void CallFunction(string className, string methodName, params object[] args)
    {
        Debug.Log("SGAndroidManager: Using proxy for class: " + className + " method:" + methodName);
        try
        {
			// The call is queued on the Android UI thread and this method returns without waiting.
			// An exception raised inside the runnable is not caught by this try block. className
			// only appears in the log.
			currentActivity.Call ("runOnUiThread", new AndroidJavaRunnable (delegate {
				contactManager.Call(methodName, args);
			}));
        }
        catch (Exception e)
        {
            Debug.LogWarning(e.Message);
        }
    }

    private T CallFunction<T>(string className, string methodName, params object[] args)
    {
        T result = default(T);

        Debug.Log("Onestore: Using proxy for class: " + className + " method:" + methodName);
        try
        {
            // Runs synchronously on the calling thread. If Init never succeeded, contactManager is
            // null; the exception is caught here and a string result comes back as null.
            result = contactManager.Call<T>(methodName, args);
        }
        catch (Exception e)
        {
            Debug.LogWarning(e.Message);
        }

        return result;
    }

	public string GetPhoneNumber(){
        string result = CallFunction<string>("ContactManager", "getMyPhoneNumber");
		return result;
	}
}
