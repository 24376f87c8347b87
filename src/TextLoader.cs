/*
 * Runs one asynchronous text download at a time through Unity's WWW and hands the body to a
 * MenuButton. A StartFetch method stores the request and the button in two shared static fields. A
 * PollAndDeliver method is then called repeatedly until the request reports done. It reads the
 * text, clears the pending slot, and raises one MenuButton event. The poll variants differ only in
 * which event they raise. The caller must pick the variant that matches the reaction it wants.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;


internal class TextLoader
{

    /// <summary>
    /// The one in-flight request, or null when idle. Each StartFetch call replaces it, so a second
    /// fetch started before the first is delivered drops the first result unseen.
    /// </summary>
    public static WWW PendingRequest = null;
    /// <summary>
    /// Read only when the request completes, so reassigning it mid-download sends the result to the
    /// new button.
    /// </summary>
    public static MenuButton Callback = null;

    /// <summary>
    /// Returns at once while nothing is pending or the download is still running, so it can be
    /// polled every frame; on completion it raises the Activated event.
    /// </summary>
    public static void PollAndDeliverFirst()
    {
        if ((PendingRequest != null) && PendingRequest.isDone)
        {
            string text = string.Empty;

            // An error that is null or empty counts as success. For any other error the text stays
            // string.Empty, so the button gets "" and cannot tell a failure from an empty body.
            if (PendingRequest.error == null || PendingRequest.error.Equals(string.Empty))
            {
                text = PendingRequest.text;
            }

            // Clearing before the callback makes delivery happen once. It also lets a callback
            // that starts a new fetch keep its request, which clearing afterwards would wipe.
            PendingRequest = null;
            if (Callback != null)
            {
                Callback.RaiseActivated(text);
            }
        }
    }

    /// <summary>
    /// Only starts the download; nothing is delivered until a PollAndDeliver method sees it finish.
    /// </summary>
    public static void StartFetch(string url, MenuButton callback)
    {
        PendingRequest = new WWW(url);
        TextLoader.Callback = callback;
    }

    /// <summary>
    /// Same completion handling as the first variant but raises Submitted.
    /// </summary>
    public static void PollAndDeliverSecond()
    {
        if ((PendingRequest != null) && PendingRequest.isDone)
        {
            string text = string.Empty;
            if (PendingRequest.error == null || PendingRequest.error.Equals(string.Empty))
            {
                text = PendingRequest.text;
            }
            
            PendingRequest = null;
            if (Callback != null)
            {
                Callback.RaiseSubmitted(text);
            }
        }
    }

    /// <summary>
    /// Delivers through the Deleted event.
    /// </summary>
    public static void PollAndDeliverThird()
    {
        if ((PendingRequest != null) && PendingRequest.isDone)
        {
            string text = string.Empty;

            if (PendingRequest.error == null || PendingRequest.error.Equals(string.Empty))
                text = PendingRequest.text;

            PendingRequest = null;
            if (Callback != null)
            {
                Callback.RaiseDeleted(text);
            }
        }
    }

    /// <summary>
    /// Delivers through the Focused event.
    /// </summary>
    public static void PollAndDeliverFourth()
    {
        if ((PendingRequest != null) && PendingRequest.isDone)
        {
            string text = string.Empty;
            if (PendingRequest.error == null || PendingRequest.error.Equals(string.Empty))
            {
                text = PendingRequest.text;
            }
            
            PendingRequest = null;
            if (Callback != null)
            {
                Callback.RaiseFocused(text);
            }
        }
    }

    /// <summary>
    /// Delivers through the Changed event.
    /// </summary>
    public static void PollAndDeliverFifth()
    {
        if ((PendingRequest != null) && PendingRequest.isDone)
        {
            string text = string.Empty;
            if (PendingRequest.error == null || PendingRequest.error.Equals(string.Empty))
            {
                text = PendingRequest.text;
            }
            
            PendingRequest = null;
            if (Callback != null)
            {
                Callback.RaiseChanged(text);
            }
        }
    }

    /// <summary>
    /// Delivers through the Submitted event, like the second variant.
    /// </summary>
    public static void PollAndDeliverSixth()
    {
        if ((PendingRequest != null) && PendingRequest.isDone)
        {
            string text = string.Empty;

            if (PendingRequest.error == null || PendingRequest.error.Equals(string.Empty))
            {
                text = PendingRequest.text;
            }
            
            PendingRequest = null;
            if (Callback != null)
            {
                Callback.RaiseSubmitted(text);
            }
        }
    }

    /// <summary>
    /// Delivers through the Focused event, like the fourth variant.
    /// </summary>
    public static void PollAndDeliverSeventh()
    {
        if ((PendingRequest != null) && PendingRequest.isDone)
        {
            string text = string.Empty;
            if (PendingRequest.error == null || PendingRequest.error.Equals(string.Empty))
            {
                text = PendingRequest.text;
            }
            
            PendingRequest = null;
            if (Callback != null)
            {
                Callback.RaiseFocused(text);
            }
        }
    }

    /// <summary>
    /// Delivers through the Confirmed event.
    /// </summary>
    public static void PollAndDeliverEighth()
    {
        if ((PendingRequest != null) && PendingRequest.isDone)
        {
            string text = string.Empty;

            if (PendingRequest.error == null || PendingRequest.error.Equals(string.Empty))
            {
                text = PendingRequest.text;
            }
            
            PendingRequest = null;
            if (Callback != null)
            {
                Callback.RaiseConfirmed(text);
            }
        }
    }

    /// <summary>
    /// Writes the same two shared fields as StartFetch. Any poll variant can collect this download,
    /// and the one that runs first after completion decides which event fires.
    /// </summary>
    public static void StartFetchSecond(string url, MenuButton callback)
    {
        PendingRequest = new WWW(url);
        TextLoader.Callback = callback;
    }

    /// <summary>
    /// Delivers through the Validated event.
    /// </summary>
    public static void PollAndDeliverNinth()
    {
        if ((PendingRequest != null) && PendingRequest.isDone)
        {
            string text = string.Empty;

            if (PendingRequest.error == null || PendingRequest.error.Equals(string.Empty))
            {
                text = PendingRequest.text;
            }
            
            PendingRequest = null;
            if (Callback != null)
            {
                Callback.RaiseValidated(text);
            }
        }
    }
    
    /// <summary>
    /// Same effect as the other StartFetch methods; it overwrites any pending request and callback.
    /// </summary>
    public static void StartFetchThird(string url, MenuButton callback)
    {
        PendingRequest = new WWW(url);
        TextLoader.Callback = callback;
    }

    /// <summary>
    /// Delivers through the Opened event.
    /// </summary>
    public static void PollAndDeliverTenth()
    {
        if ((PendingRequest != null) && PendingRequest.isDone)
        {
            string text = string.Empty;
            if (PendingRequest.error == null || PendingRequest.error.Equals(string.Empty))
            {
                text = PendingRequest.text;
            }
            
            PendingRequest = null;
            if (Callback != null)
            {
                Callback.RaiseOpened(text);
            }
        }
    }
    
    /// <summary>
    /// Writes the same shared slot, so only the latest of all StartFetch calls is ever delivered.
    /// </summary>
    public static void StartFetchFourth(string url, MenuButton callback)
    {
        PendingRequest = new WWW(url);
        TextLoader.Callback = callback;
    }

    /// <summary>
    /// Delivers through the Opened event, like the tenth variant.
    /// </summary>
    public static void PollAndDeliverEleventh()
    {
        if ((PendingRequest != null) && PendingRequest.isDone)
        {
            string text = string.Empty;

            if (PendingRequest.error == null || PendingRequest.error.Equals(string.Empty))
            {
                text = PendingRequest.text;
            }
            
            PendingRequest = null;
            if (Callback != null)
            {
                Callback.RaiseOpened(text);
            }
        }
    }
    
    /// <summary>
    /// Same shared-slot behaviour as the other start methods.
    /// </summary>
    public static void StartFetchFifth(string url, MenuButton callback)
    {
        PendingRequest = new WWW(url);
        TextLoader.Callback = callback;
    }

    /// <summary>
    /// Delivers through the Activated event, like the first variant.
    /// </summary>
    public static void PollAndDeliverTwelfth()
    {
        if ((PendingRequest != null) && PendingRequest.isDone)
        {
            string text = string.Empty;

            if (PendingRequest.error == null || PendingRequest.error.Equals(string.Empty))
            {
                text = PendingRequest.text;
            }
            
            PendingRequest = null;
            if (Callback != null)
            {
                Callback.RaiseActivated(text);
            }
        }
    }

    /// <summary>
    /// Delivers through the Opened event. After it fires, PendingRequest is null, so further polls
    /// do nothing until a new fetch starts.
    /// </summary>
    public static void PollAndDeliverThirteenth()
    {
        if ((PendingRequest != null) && PendingRequest.isDone)
        {
            string text = string.Empty;

            if (PendingRequest.error == null || PendingRequest.error.Equals(string.Empty))
            {
                text = PendingRequest.text;
            }
            
            PendingRequest = null;
            if (Callback != null)
            {
                Callback.RaiseOpened(text);
            }
        }
    }


}
