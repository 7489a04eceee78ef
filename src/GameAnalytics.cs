using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

using GA;

/// <summary>
/// Counts frames in two separate windows. The average window is reported only when the app pauses.
/// The critical window is sampled every _CriticalTestInterval seconds by a coroutine.
/// </summary>
public class AnalyticsFPS : MonoBehaviour
{
	public float _CriticalTestInterval = 1.0f;
	public float _CriticalThreshold = 20.0f;

	private int _frameCountAvr = 0, _frameCountCrit = 0;
	private float _lastUpdateAvr = 0, _lastUpdateCrit = 0;
	private float _critFrames = 0;
	
	public void Start()
	{
	    StartCoroutine(TestCritFPSRoutine());
	}
	
	private IEnumerator TestCritFPSRoutine()
    {
        // The interval is read again on each pass, so a change to _CriticalTestInterval takes
        // effect after the current wait.
        while(Application.isPlaying)
        {
	    	TestCriticalFPS();
    	    yield return new WaitForSeconds(_CriticalTestInterval);
	    }
    }

	public void Update()
	{
		_frameCountAvr ++;
		_frameCountCrit ++;
	}

	public void OnApplicationPause(bool pause)
	{
		// Resuming resets both windows, so time spent paused is not counted as a few very slow
		// frames.
		if (pause)
			SubmitFPSEvent();
		else
		{
			_lastUpdateAvr = Time.time;
			_lastUpdateCrit = Time.time;
			_frameCountAvr = 0;
			_frameCountCrit = 0;
		}
	}

	public void SubmitFPSEvent()
	{
		float deltaTime = Time.time - _lastUpdateAvr;
		// A window of one second or less is skipped and its frames stay counted. Example: 300
		// frames over 10 s reports 30.
		if (deltaTime > 1.0f)
		{
			float avrFPS = (float) _frameCountAvr / deltaTime;
			_lastUpdateAvr = Time.time;
			_frameCountAvr = 0;
			if (avrFPS > 0)
				Game.inst.platform.analytics.NewEvent("GA:AverageFPS", (int) avrFPS);
		}
		
		// This holds the summed average frame time, in seconds, of each slow window. The int cast
		// truncates, so a total under 1 is sent as 0 and then cleared.
		if (_critFrames > 0)
		{
			Game.inst.platform.analytics.NewEvent("GA:CriticalFPS", (int) _critFrames);
			_critFrames = 0;
		}
	}

	public void TestCriticalFPS()
	{
		float deltaTime = Time.time - _lastUpdateCrit;
		// Requiring at least one frame keeps the division below from dividing by zero.
		if (deltaTime >= 1.0 && _frameCountCrit > 0)
		{
			float frameRate = _frameCountCrit / deltaTime;

			// Inclusive check: at a threshold of 20, a window of exactly 20 fps counts. Example:
			// 15 frames in 1 s adds 1/15 ≈ 0.067.
			if (frameRate <= _CriticalThreshold)
				_critFrames += deltaTime / _frameCountCrit;

			_lastUpdateCrit = Time.time;
			_frameCountCrit = 0;

		}
	}
}

public class AnalyticsSupportAdjust : AnalyticsSupport
{
	private static string APP_ID;

	private static string EVT_IN_APP;
	
	private static string EVT_AD_IMP;

	private Adjust _instance;
	
	public void Connect(PlayerProfile profile)
	{
		APP_ID = "YOUR_ADJUST_APP_TOKEN";
		EVT_IN_APP = "YOUR_IN_APP_EVENT_TOKEN";
		EVT_AD_IMP = "YOUR_AD_IMPRESSION_EVENT_TOKEN";

		_instance = Game.inst.gameObject.AddComponent<Adjust>();
		_instance.logLevel = com.adjust.sdk.AdjustUtil.LogLevel.Error;
		_instance.appToken = APP_ID;
		_instance.environment = com.adjust.sdk.AdjustUtil.AdjustEnvironment.Production;
		_instance.eventBuffering = true;

		Adjust.appDidLaunch(_instance.appToken, _instance.environment, _instance.logLevel, _instance.eventBuffering);
	}

	public void NewEvent(string id, int value = 0)
	{
	}

	public void NewGame(BossData boss)
	{
	}

	public void NewGameOver(BossData boss, GameTotals totals)
	{
	}
	
	public void NewReward(PromoDef promo)
	{
		// Only free_gift promos produce an Adjust event. Every other promo type is ignored here.
		switch(promo.type)
		{
			case PromoType.free_gift:
				NewEvent(EVT_AD_IMP, 0);
				break;
		}
	}

	public void NewReward(string id, int coins)
	{
	}

	public void NewIAPInitiated(IAPDef p, string orderid, string paymentMethod)
	{
	}

	public void NewIAPCompleted(IAPDef p, string orderid, string paymentMethod, bool success)
	{
		if(success)
		{
			Adjust.trackRevenue(p.realPrice, EVT_IN_APP, null);
		}
	}

	public void NewPurchase(string id, int amount)
	{
	}

	public void NewUse(string id)
	{
	}

	public void Disconnect()
	{
	}
}

public class AnalyticsSupportGA : AnalyticsSupport
{
	public void Connect(PlayerProfile profile)
	{
		GA.API.Debugging.SubmitErrors = true;
		GA.API.Debugging.SubmitErrorStackTrace = true;
		GA.API.Debugging.SubmitErrorSystemInfo = true;
		GA.API.Debugging.MaxErrorCount = 10;
		Application.RegisterLogCallback(GA.API.Debugging.HandleLog);
		
		// Queues the collected generic info as error items before the custom user ID is set below.
		List<Hashtable> errors = GA.API.GenericInfo.GetGenericInfo(string.Empty);
		
		foreach (Hashtable error in errors)
			GA_Queue.AddItem(error,GA_Submit.CategoryType.GA_Error, false);
			
		SettingsGA.Build = "1.123"; // Version of the game to display in GA web view
		SettingsGA.CustomUserID = true;
		SettingsGA.SetCustomUserID(profile.id);
	}
	
	public void NewEvent(string id, int value)
	{
		GA.API.Design.NewEvent(id, (float) value);
	}

	public void NewGame(BossData boss)
	{
		GA.API.Design.NewEvent("game_start:" + boss.id);
	}

	public void NewGameOver(BossData boss, GameTotals totals)
	{
		var evt_go = "game_over:" + boss.id;

		GA.API.Design.NewEvent(evt_go);
		GA.API.Design.NewEvent(evt_go + ":throws", (float) totals.throws);
		GA.API.Design.NewEvent(evt_go + ":water_used", (float) totals.waterUsed);
		GA.API.Design.NewEvent(evt_go + ":kills", (float) totals.killedEnemies);
		GA.API.Design.NewEvent(evt_go + ":coins", (float) totals.pickedCoins);
		GA.API.Design.NewEvent(evt_go + ":jumps", (float) totals.jumps);
		GA.API.Design.NewEvent(evt_go + ":score", (float) totals.score);
		GA.API.Design.NewEvent(evt_go + ":distance", (float) totals.coveredDistance);
	}

	public void NewReward(string id, int coins)
	{
		GA.API.Design.NewEvent(id, (float) coins);
	}

	public void NewReward(PromoDef promo)
	{
		GA.API.Design.NewEvent("promo:" + promo.id + ":" + promo.currency, (float) promo.amount);
	}

	public void NewIAPInitiated(IAPDef p, string orderid, string paymentMethod)
	{
	}
	
	public void NewIAPCompleted(IAPDef p, string orderid, string paymentMethod, bool success)
	{
		if(success)
		{
			GA.API.Business.NewEvent("appstore:"+paymentMethod+":"+p.id, p.pricetag, 1);
		}
		else
		{
			// p can be null only on this failure path. The success path dereferences p without a
			// check.
			if(p != null)
				GA.API.Business.NewEvent("appstore:failed:"+paymentMethod+":"+p.id, p.pricetag, 1);
			else
				GA.API.Business.NewEvent("appstore:failed:"+paymentMethod+":(noproduct)", string.Empty, 1);
		}
	}
	
	public void NewPurchase(string id, int amount)
	{
		GA.API.Design.NewEvent(id, (float) amount);
	}

	public void NewUse(string id)
	{
		GA.API.Design.NewEvent(id);
	}

	public void Disconnect()
	{
		// Unhooks the log handler registered in Connect, so logs are no longer sent to GA after
		// disconnecting.
		Application.RegisterLogCallback(null);
	}
}

// DECLARATION ONLY (issue 3 fills it)
public class AnalyticsSupportGS : AnalyticsSupport
{
	public void Connect(PlayerProfile profile) {}
	public void NewEvent(string id, int value) {}
	public void NewGame(BossData boss) {}
	public void NewGameOver(BossData boss, GameTotals totals) {}
	public void NewReward(PromoDef promo) {}
	public void NewReward(string id, int coins) {}
	public void NewIAPInitiated(IAPDef p, string orderid, string paymentMethod) {}
	public void NewIAPCompleted(IAPDef p, string orderid, string paymentMethod, bool success) {}
	public void NewPurchase(string id, int amount) {}
	public void NewUse(string id) {}
	public void Disconnect() {}
}

// DECLARATION ONLY (issue 3 fills it)
public class AnalyticsSupportTalkingData : AnalyticsSupport
{
	public void Connect(PlayerProfile profile) {}
	public void NewEvent(string id, int value) {}
	public void NewGame(BossData boss) {}
	public void NewGameOver(BossData boss, GameTotals totals) {}
	public void NewReward(PromoDef promo) {}
	public void NewReward(string id, int coins) {}
	public void NewIAPInitiated(IAPDef p, string orderid, string paymentMethod) {}
	public void NewIAPCompleted(IAPDef p, string orderid, string paymentMethod, bool success) {}
	public void NewPurchase(string id, int amount) {}
	public void NewUse(string id) {}
	public void Disconnect() {}
}
