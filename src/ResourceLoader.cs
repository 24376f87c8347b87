/*
 * Wraps calls that open a ResourceReader so that callers get null instead of an exception. Each of
 * the 33 static methods prepends PlatformInfo.ResourcePrefix to the given path, passes the result
 * to one ResourceReader open method and returns that reader. Any exception thrown by the open call
 * is swallowed and turned into null. The methods share no state and need no call order, and
 * several of them make exactly the same call.
 */
using System;
using UnityEngine;

public class ResourceLoader
{
	/// <summary>
	/// Opens through OpenWithRetry; TryLoadResource04, 17, 20, 21 and 31 make the identical call.
	/// </summary>
	public static ResourceReader TryLoadResource01(string path)
	{
		// Reassigning the parameter changes only this local copy, so the caller's string is
		// untouched. For example, a prefix of "a/" and a path of "b.dat" give "a/b.dat". A null
		// path concatenates as an empty string, so only the prefix is passed on.
		path = PlatformInfo.ResourcePrefix + path;
		// The prefix lookup and concatenation above sit outside the try, so an exception raised
		// while reading PlatformInfo.ResourcePrefix reaches the caller instead of becoming null.
		try
		{
			return ResourceReader.OpenWithRetry(path);
		}
		catch(Exception)
		{
			// The exception object is discarded. Callers get null with no sign of what failed, and
			// must check for null before using the reader.
			return null;
		}
	}

	/// <summary>
	/// Opens through OpenFromResources, the same call made by TryLoadResource05, 09, 11, 19 and 33.
	/// </summary>
	public static ResourceReader TryLoadResource02(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenFromResources(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// The only method here that calls OpenAsPath.
	/// </summary>
	public static ResourceReader TryLoadResource03(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenAsPath(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource04(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenWithRetry(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource05(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenFromResources(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// Opens through OpenFallbackPath, as do TryLoadResource07, 10, 15 and 30.
	/// </summary>
	public static ResourceReader TryLoadResource06(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenFallbackPath(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource07(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenFallbackPath(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// Uses OpenWithFallback, shared only with TryLoadResource27. OpenFallbackPath,
	/// OpenWithFallback and OpenOrFallback are three separate ResourceReader methods despite their
	/// similar names, so keep each wrapper bound to the one it calls when editing.
	/// </summary>
	public static ResourceReader TryLoadResource08(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenWithFallback(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource09(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenFromResources(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource10(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenFallbackPath(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource11(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenFromResources(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// Uses OpenBackup, the most common target in this class, also called by TryLoadResource14, 18,
	/// 22, 24, 25, 28 and 32.
	/// </summary>
	public static ResourceReader TryLoadResource12(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenBackup(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// Uses OpenPrimary, as does TryLoadResource29.
	/// </summary>
	public static ResourceReader TryLoadResource13(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenPrimary(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource14(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenBackup(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource15(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenFallbackPath(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// Uses OpenOrFallback, as does TryLoadResource26.
	/// </summary>
	public static ResourceReader TryLoadResource16(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenOrFallback(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource17(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenWithRetry(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource18(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenBackup(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource19(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenFromResources(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource20(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenWithRetry(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource21(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenWithRetry(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource22(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenBackup(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// The only method here that calls OpenLegacy.
	/// </summary>
	public static ResourceReader TryLoadResource23(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenLegacy(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource24(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenBackup(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource25(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenBackup(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource26(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenOrFallback(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource27(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenWithFallback(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource28(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenBackup(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource29(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenPrimary(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource30(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenFallbackPath(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource31(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenWithRetry(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	public static ResourceReader TryLoadResource32(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenBackup(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// Makes the same OpenFromResources call as TryLoadResource02. The catch below converts any
	/// failure to null in the same way as every other method in the class.
	/// </summary>
	public static ResourceReader TryLoadResource33(string path)
	{
		path = PlatformInfo.ResourcePrefix + path;
		try
		{
			return ResourceReader.OpenFromResources(path);
		}
		catch(Exception)
		{
			return null;
		}
	}

}
