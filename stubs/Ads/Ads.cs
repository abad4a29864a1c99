// Stand-ins for the ad SDKs (Nend, i-mobile, the ad web views, the escape wall), the install check plugin and the
// native alert: no ad is fetched or shown; each holds the shown/visible state that the game's calls give it.
using System.Collections.Generic;
using UnityEngine;

public class NendAdBanner : MonoBehaviour
{
	public bool visible = true;
	public void Show() { visible = true; }
	public void Hide() { visible = false; }
}

public class NendAdIcon : MonoBehaviour
{
	public bool visible = true;
	public void Show() { visible = true; }
	public void Hide() { visible = false; }
}

public class ImobileSdkAdPlugin : MonoBehaviour
{
	public bool created, visible;
	public void ImobileBannerCreate() { created = visible = true; }
	public void SetVisibility(bool v) { visible = v; }
	public void Show() { visible = true; }
}

public class AdImobileIcon : MonoBehaviour
{
	public string iconBase;
	public bool visible;
	public void ImobileIconOn(string baseName) { iconBase = baseName; visible = true; }
	public void Show() { visible = true; }
	public void Hide() { visible = false; }
}

// i-mobile's wall and interstitial
public class AdsImobile : MonoBehaviour
{
	public bool shown;
	public void Disp() { shown = true; }
}

public class ImobileInterstitial : MonoBehaviour
{
	public bool shown;
	public void Disp() { shown = true; }
}

// the ad web views: banners (BarManager's AdViewTop/AdViewBottom) and the icon
public class AdWebViewBanner : MonoBehaviour
{
	public string baseName;
	public bool visible;
	public void WebViewBannerDisp(string baseName) { this.baseName = baseName; visible = true; }
	void DispStart() { visible = true; }
	public void VisibilityOn() { visible = true; }
	public void VisibilityOff() { visible = false; }
}

public class AdWebViewIcon : MonoBehaviour
{
	public string baseName;
	public bool visible;
	public void WebIconDisp(string baseName) { this.baseName = baseName; visible = true; }
	void AdcpcDisp() { visible = true; }
	public void VisibilityOn() { visible = true; }
	public void VisibilityOff() { visible = false; }
}

public class AdEscapeWall : MonoBehaviour
{
	public bool shown;
	public void escape_wall_on() { shown = true; }
}

// isInstalled is false unless a test names the package as installed
public class InstallCheckPlugin : MonoBehaviour
{
	public static readonly HashSet<string> Installed = new HashSet<string>();
	public bool isInstalled(string package) { return Installed.Contains(package); }
}

public static class NativeAlertObject
{
	public static readonly List<string> Shown = new List<string>();
	public static void ShowAlert(string message) { Shown.Add(message); }
}
