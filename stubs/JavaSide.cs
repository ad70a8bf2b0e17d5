// Stand-in for the Java side of the game's Android calls (Unity's activity, Toast, java.lang.String, the org.roid ad plugin, purchase helper and HMS billing), reached through AndroidJavaClass by Java class name.
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player {
	public class UnityPlayer {
		public static Activity currentActivity = new Activity();

		/// <summary>Calls the method on the named game object in the next frame.</summary>
		public static void UnitySendMessage(string gameObjectName, string methodName, string message) {
			Engine.nextFrame.Add(() => GameObject.Find(gameObjectName)?.SendMessage(methodName, message));
		}
	}

	public class Activity {
		public Activity getApplicationContext() { return this; }
		public void runOnUiThread(AndroidJavaRunnable runnable) { runnable(); }
	}
}

namespace java.lang {
	public class String {
		readonly string value;
		public String(string value) { this.value = value; }
		public override string ToString() { return value; }
	}
}

namespace android.widget {
	public class Toast {
		public static int LENGTH_SHORT = 0;
		public static int LENGTH_LONG = 1;
		object text;
		public static Toast makeText(object context, object text, int duration) { return new Toast { text = text }; }
		public void show() { Engine.Print("Toast: " + text); }
	}
}

namespace org.roid.sharp {
	/// <summary>The ad plugin: banner, interstitial and rewarded video, and the exit dialog.</summary>
	public class ILBridge {
		static string videoObject, videoMethod, videoArgument;

		public static void exit(object activity) { Engine.Print("Exit"); Engine.quit = true; }

		public static void setVideoCompleteCallback(string gameObjectName, string methodName, string argument) {
			videoObject = gameObjectName; videoMethod = methodName; videoArgument = argument;
		}

		public static void showBanner() { Engine.Print("Ad: banner"); }
		public static void hideBanner() { Engine.Print("Ad: banner hidden"); }
		public static void showInterstitial(int spot) { Engine.Print("Ad: interstitial " + spot); }

		/// <summary>A shown video calls the registered method, as UnitySendMessage does.</summary>
		public static void showVideo() {
			Engine.Print("Ad: video");
			if (videoObject != null) com.unity3d.player.UnityPlayer.UnitySendMessage(videoObject, videoMethod, videoArgument);
		}
	}
}

namespace org.roid.purchase {
	public class PurchaseHelper {
		public static string purchaseObject, purchaseFunction;

		/// <summary>Hands each owned item back to the purchase function.</summary>
		public static void addPurchase() {
			foreach (string id in org.roid.hms.billing.HMSBillingManager.owned) Send(purchaseFunction, id);
		}

		internal static void Send(string method, string id) { com.unity3d.player.UnityPlayer.UnitySendMessage(purchaseObject, method, id); }
	}
}

namespace org.roid.hms.billing {
	/// <summary>The billing service: nothing is paid unless a test's own call marks it.</summary>
	public class HMSBillingManager {
		internal static readonly HashSet<string> paid = new HashSet<string>(), owned = new HashSet<string>();

		public static void payNew(string id) {
			Engine.Print("Billing: " + id + (paid.Contains(id) ? " paid" : " unpaid"));
			org.roid.purchase.PurchaseHelper.Send(paid.Contains(id) ? org.roid.purchase.PurchaseHelper.purchaseFunction : "PurchaseFailed", id);
		}
	}
}
