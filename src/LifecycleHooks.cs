/*
 * Twenty-four static hooks share one body that hands the message unchanged to Unity's console.
 * None adds a prefix, level or filter, so a line written by OnSave looks the same as one written
 * by OnLoad, and a caller that needs the source must put it in the text. The hooks keep no state,
 * so they may be called in any order and from any of the program's call sites without setup.
 */
using UnityEngine;

/// <summary>
/// Log sinks: each hook writes its message through Debug.Log.
/// </summary>
public class LifecycleHooks {
	public static void OnArchive(string message) { Debug.Log(message); }
	public static void OnAuthenticate(string message) { Debug.Log(message); }
	public static void OnClose(string message) { Debug.Log(message); }
	public static void OnCommit(string message) { Debug.Log(message); }
	public static void OnDecode(string message) { Debug.Log(message); }
	public static void OnDeserialize(string message) { Debug.Log(message); }
	public static void OnEncode(string message) { Debug.Log(message); }
	public static void OnEnqueue(string message) { Debug.Log(message); }
	public static void OnFlush(string message) { Debug.Log(message); }
	/// <summary>
	/// Each call writes one console line, so calling this on every heartbeat logs at that same
	/// rate.
	/// </summary>
	public static void OnHeartbeat(string message) { Debug.Log(message); }
	public static void OnLoad(string message) { Debug.Log(message); }
	public static void OnMessageSent(string message) { Debug.Log(message); }
	public static void OnMigrate(string message) { Debug.Log(message); }
	public static void OnOpen(string message) { Debug.Log(message); }
	public static void OnPartition(string message) { Debug.Log(message); }
	public static void OnPause(string message) { Debug.Log(message); }
	public static void OnRegister(string message) { Debug.Log(message); }
	public static void OnRestore(string message) { Debug.Log(message); }
	public static void OnRetry(string message) { Debug.Log(message); }
	public static void OnRollback(string message) { Debug.Log(message); }
	public static void OnSave(string message) { Debug.Log(message); }
	public static void OnShutdown(string message) { Debug.Log(message); }
	public static void OnSubscribe(string message) { Debug.Log(message); }
	public static void OnThrottle(string message) { Debug.Log(message); }
}
