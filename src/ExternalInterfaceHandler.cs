using UnityEngine;
using System;
using System.Collections.Generic;
using NativeServices;

public enum eEXTERNAL_REQ_TYPE
{
    GoogleAnalyticsScreen,
    GoogleAnalyticsEvent,
    RateApplication,
    InAppConsumable,
    InAppNonConsumable
}

/// <summary>
/// Passes analytics, rating and purchase requests to the phone platform. The platform answers a
/// purchase by sending "OnPlatformResponse" with "type|id|status" to this object, found by its
/// name, and the answer goes to the callback kept for that type and id.
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour
{
    public delegate void RequestCallBack(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus);

    /// <summary>
    /// Waiting callbacks by "type|id"; a new request for the same type and id replaces the old one.
    /// </summary>
    private Dictionary<string, RequestCallBack> mCallBacks = new Dictionary<string, RequestCallBack>();

    /// <summary>
    /// ExternalInterfaceHandler instance Singleton purpose.
    /// </summary>
    private ExternalInterfaceHandler()
    {
    }
    private static ExternalInterfaceHandler instance = null;
    /// <summary>
    /// The ExternalInterfaceHandler already in the scene; none is created.
    /// </summary>
    public static ExternalInterfaceHandler Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(ExternalInterfaceHandler)) as ExternalInterfaceHandler;
            }
            return instance;
        }
    }

    /// <summary>
    /// The callback is kept before the platform is asked, because the platform may answer at once.
    /// Analytics and rating requests get no answer.
    /// </summary>
    public void SendRequest(eEXTERNAL_REQ_TYPE argType, string argId, RequestCallBack argCallBack)
    {
        if (argCallBack != null)
            mCallBacks[argType + "|" + argId] = argCallBack;

        switch (argType)
        {
            case eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen:
                NativePlatform.TrackScreen(argId);
                break;
            case eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent:
                NativePlatform.TrackEvent(argId);
                break;
            case eEXTERNAL_REQ_TYPE.RateApplication:
                NativePlatform.RateApplication();
                break;
            case eEXTERNAL_REQ_TYPE.InAppConsumable:
            case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
                NativePlatform.Purchase(gameObject.name, argType.ToString(), argId);
                break;
        }
    }

    /// <summary>
    /// The platform's answer, "type|id|status". The kept callback is removed before it runs, so it
    /// may send a new request.
    /// </summary>
    void OnPlatformResponse(string argResponse)
    {
        string[] lParts = argResponse.Split('|');
        string lKey = lParts[0] + "|" + lParts[1];

        RequestCallBack lCallBack;
        if (mCallBacks.TryGetValue(lKey, out lCallBack))
        {
            mCallBacks.Remove(lKey);
            eEXTERNAL_REQ_TYPE lType = (eEXTERNAL_REQ_TYPE)Enum.Parse(typeof(eEXTERNAL_REQ_TYPE), lParts[0]);
            lCallBack(lType, lParts[1], lParts[2]);
        }
    }
}
