// Stand-in for the game's native Android activity (com.unity3d.player.UnityPlayer.currentActivity),
// which holds the device, the licence check, store billing and Kakao sign-in. The scripts reach it by
// AndroidJavaObject.Call; it answers as the native side does, by UnitySendMessage to the objects named
// "IAPManager" and "KakaoAPI". The licence is always refused, and a purchase or a Kakao payment answers
// unpaid unless a test has called PayNextPurchase.
using System;
using System.Globalization;
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();

		/// <summary>Delivers a message to a GameObject found by name, on the main thread at the next frame.</summary>
		public static void UnitySendMessage(string gameObjectName, string methodName, string message)
		{
			EngineLoop.Post(() =>
			{
				GameObject go = GameObject.Find(gameObjectName);
				if (go != null)
				{
					go.SendMessage(methodName, message);
				}
			});
		}
	}

	public class UnityPlayerActivity
	{
		const string IAP = "IAPManager";
		const string KAKAO = "KakaoAPI";

		/// <summary>Settings: the Kakao account that signs in, and this device's id.</summary>
		public static string kakaoUserId = "1000001";
		public static string kakaoNickname = "Player";
		public static string kakaoImageUrl = string.Empty;
		public static string deviceId = "device-" + Environment.MachineName;

		static bool s_bSignedIn;
		static bool s_bPayNext;

		/// <summary>Makes the next purchase answer paid; only a test calls this.</summary>
		public static void PayNextPurchase()
		{
			s_bPayNext = true;
		}

		static bool TakePaid()
		{
			bool paid = s_bPayNext;
			s_bPayNext = false;
			return paid;
		}

		static void Send(string gameObjectName, string methodName, string message = "")
		{
			UnityPlayer.UnitySendMessage(gameObjectName, methodName, message);
		}

		// Device.

		public void GetAndroidDeviceLanguage()
		{
			Send(IAP, "ResAndroidDeviceLanguage", Application.systemLanguage == SystemLanguage.Korean ? "ko" : "en");
		}

		public void GetAndroidDeviceId()
		{
			Send(IAP, "ResAndroidDeviceId", deviceId);
		}

		public void InitVibrator()
		{
		}

		public void Vibrate(long milliseconds)
		{
		}

		public void CheckRootingPhone()
		{
			Send(IAP, "Unity_Rooting", "0");
		}

		public void CheckLVLLicense()
		{
			Send(IAP, "LVLLicenseDontAllow", "not licensed");
		}

		// Store billing.

		public void InitGoogleIAP(string base64EncodedPublicKey, string itemIds)
		{
			Send(IAP, "InitIAPSuccess");
		}

		public void PurchaseGoogleItem(string itemId, string payload)
		{
			if (TakePaid())
			{
				Send(IAP, "PurchaseComplete", itemId);
			}
			else
			{
				Send(IAP, "PurchaseCanceled", "unpaid");
			}
		}

		public void InitTStoreIAP(string mode)
		{
			Send(IAP, "InitIAPSuccess");
		}

		public void PurchaseTStoreItem(string appId, string itemId)
		{
			if (TakePaid())
			{
				Send(IAP, "PurchaseCompleteTStore", appId + "/" + itemId);
			}
			else
			{
				Send(IAP, "PurchaseCanceledTStore", "unpaid");
			}
		}

		// Kakao.

		public void Kakao_Ready()
		{
			Send(KAKAO, s_bSignedIn ? "Unity_LoginCompleteSuccess" : "Unity_FirstUser");
		}

		public void Kakao_LoginFirstUser()
		{
			s_bSignedIn = true;
			Send(KAKAO, "Unity_LoginCompleteSuccess");
		}

		/// <summary>User id, nickname, image url, message-blocked flag and verified flag, joined by new lines.</summary>
		public void Kakao_LocalUser()
		{
			string user = string.Join("\n", kakaoUserId, kakaoNickname, kakaoImageUrl, "false", "true");
			Send(KAKAO, "Unity_LocalUserCompleteSuccess", user);
			Send(KAKAO, "Unity_AddFriendCompleteSuccess");
		}

		public void Kakao_SendMessageInvite(string toAndMessage)
		{
			Send(KAKAO, "Unity_SendMessageInviteCompleteSuccess");
		}

		public void Kakao_SendMessageHeart(string toAndMessage)
		{
			Send(KAKAO, "Unity_SendMessageHeartCompleteSuccess");
		}

		public void Kakao_Logout()
		{
			s_bSignedIn = false;
			Send(KAKAO, "Unity_LogoutCompleteSuccess");
		}

		public void Kakao_Unregist()
		{
			s_bSignedIn = false;
			Send(KAKAO, "Unity_UnregistCompleteSuccess");
		}

		public void Kakao_Payment(string price)
		{
			if (TakePaid())
			{
				Send(KAKAO, "Unity_PaymentCompleteSuccess");
			}
			else
			{
				Send(KAKAO, "Unity_PaymentCompleteFailed", "unpaid " + price.ToString(CultureInfo.InvariantCulture));
			}
		}
	}
}
