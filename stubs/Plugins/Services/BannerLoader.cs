// Stand-in for the banner-ad loader (BannerLoader): a singleton whose bannerShowBlocked flag keeps the banner ad hidden
// while a full-screen offer is open. No banner is drawn here; the flag is kept and each change is logged.
using UnityEngine;

public class BannerLoader
{
	private static BannerLoader ins;
	private bool blocked;

	static BannerLoader()
	{
		// A reset engine is a fresh app: the flag starts cleared again.
		EngineLoop.Resetting += () => ins = null;
	}

	public static BannerLoader Ins
	{
		get
		{
			if (ins == null)
			{
				ins = new BannerLoader();
			}
			return ins;
		}
	}

	public bool bannerShowBlocked
	{
		get { return blocked; }
		set
		{
			blocked = value;
			Debug.Log("BannerLoader (stand-in): banner " + (value ? "blocked" : "allowed"));
		}
	}
}
