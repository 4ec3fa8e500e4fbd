/*
 * Bridges Unity to the Android GoogleAnalyticsTracker through JNI, starting and stopping sessions,
 * recording page views and sending queued hits. Each method repeats the same lookup chain,
 * fetching the current Activity and the tracker from getInstance, so calls from separate methods
 * reach one shared native tracker. On any platform other than Android every method returns without
 * doing anything.
 */
using UnityEngine;

public class GoogleAnalytics
{
		/// <summary>
		/// Property id sent with startNewSession; the other methods never pass it.
		/// </summary>
		private static string propertyId_ = "UA-00000000-0";

		public static void StartSession () {
				if (Application.platform == RuntimePlatform.Android) {
						// Each using block disposes its Java reference on exit, releasing the JNI
						// handles even if a call throws.
						using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
								using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")) {
										using (AndroidJavaClass cls_GAT = new AndroidJavaClass("com.google.android.apps.analytics.GoogleAnalyticsTracker")) {
												using (AndroidJavaObject obj_GAT = cls_GAT.CallStatic<AndroidJavaObject>("getInstance")) {
														// The session start takes the Activity as its
														// context argument, which is why the Activity is
														// fetched first.
														obj_GAT.Call("startNewSession", propertyId_, obj_Activity);
												}
										}
								}
						}
				}
				return;
		}

		public static void StopSession () {
				if (Application.platform == RuntimePlatform.Android) {
						using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
								using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")) {
										using (AndroidJavaClass cls_GAT = new AndroidJavaClass("com.google.android.apps.analytics.GoogleAnalyticsTracker")) {
												using (AndroidJavaObject obj_GAT = cls_GAT.CallStatic<AndroidJavaObject>("getInstance")) {
														obj_GAT.Call("stopSession");
												}
										}
								}
						}
				}
				return;
		}

		public static void TrackPageView (string uri, bool dispatch = false) {
				if (Application.platform == RuntimePlatform.Android) {
						using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
								using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")) {
										using (AndroidJavaClass cls_GAT = new AndroidJavaClass("com.google.android.apps.analytics.GoogleAnalyticsTracker")) {
												using (AndroidJavaObject obj_GAT = cls_GAT.CallStatic<AndroidJavaObject>("getInstance")) {
														obj_GAT.Call("trackPageView", uri);
														// With dispatch true the hit is sent right away
														// instead of waiting for a later Dispatch call; the
														// returned bool is ignored.
														if (dispatch) {
																obj_GAT.Call<bool>("dispatch");
														}
												}
										}
								}
						}
				}
				return;
		}

		public static void Dispatch () {
				if (Application.platform == RuntimePlatform.Android) {
						using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
								using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")) {
										using (AndroidJavaClass cls_GAT = new AndroidJavaClass("com.google.android.apps.analytics.GoogleAnalyticsTracker")) {
												using (AndroidJavaObject obj_GAT = cls_GAT.CallStatic<AndroidJavaObject>("getInstance")) {
														obj_GAT.Call<bool>("dispatch");
												}
										}
								}
						}
				}
				return;
		}
}
