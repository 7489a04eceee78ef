/*
 * Sends gameplay, reward and purchase analytics to one of several SDKs, and measures frame rate.
 * Four classes implement AnalyticsSupport, each mapping the same set of calls onto one SDK
 * (Adjust, GameAnalytics, GameSparks or TalkingData) and leaving some calls empty. AnalyticsFPS is
 * a component that counts frames in Update and reports average and slow-window figures through
 * Game.inst.platform.analytics, whichever backend that is. Where Connect sets tokens or registers
 * callbacks, it must run before the other calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

using GA;

/// <summary>
/// Keeps two independent frame counters: one averages over the whole span between submits, the
/// other restarts after every tested window of at least one second.
/// </summary>
public class AnalyticsFPS : MonoBehaviour
{
	/// <summary>
	/// Seconds between critical checks. A window needs at least 1 s, so values below 1 make checks
	/// more frequent without making windows shorter.
	/// </summary>
	public float _CriticalTestInterval = 1.0f;
	/// <summary>
	/// Frames per second at or below which a tested window counts as slow.
	/// </summary>
	public float _CriticalThreshold = 20.0f;

	private int _frameCountAvr = 0, _frameCountCrit = 0;
	private float _lastUpdateAvr = 0, _lastUpdateCrit = 0;
	/// <summary>
	/// Counts slow windows, not frames.
	/// </summary>
	private int _critFrames = 0;
	
	public void Start()
	{
	    StartCoroutine(TestCritFPSRoutine());
	}
	
	private IEnumerator TestCritFPSRoutine()
    {
        // The loop ends when play stops. WaitForSeconds uses scaled time, so a time scale of zero
        // stalls the checks.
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
		// Within this class, pausing is the only point where results are sent.
		if (pause)
			SubmitFPSEvent();
		else
		{
			// On resume both spans restart from now, so time spent paused is not counted against
			// the frame rate.
			_lastUpdateAvr = Time.time;
			_lastUpdateCrit = Time.time;
			_frameCountAvr = 0;
			_frameCountCrit = 0;
		}
	}

	public void SubmitFPSEvent()
	{
		// Time.time starts at 0 and so does _lastUpdateAvr, so the first span is measured from
		// startup.
		float deltaTime = Time.time - _lastUpdateAvr;
		if (deltaTime > 1.0f)
		{
			// This averages everything since the last submit or resume. For example, 1800 frames
			// over 60 s gives 30, and 29.9 would be sent as 29 after the int cast. Spans of 1 s or
			// less are left to keep accumulating.
			float avrFPS = _frameCountAvr / deltaTime;
			_lastUpdateAvr = Time.time;
			_frameCountAvr = 0;
			if (avrFPS > 0)
				Game.inst.platform.analytics.NewEvent("GA:AverageFPS", (int) avrFPS);
		}
		
		// The number of slow windows since the last submit; sent, then cleared.
		if (_critFrames > 0)
		{
			Game.inst.platform.analytics.NewEvent("GA:CriticalFPS", _critFrames);
			_critFrames = 0;
		}
	}

	public void TestCriticalFPS()
	{
		// _lastUpdateCrit also starts at 0, so the first window runs from startup to the first
		// check.
		float deltaTime = Time.time - _lastUpdateCrit;
		// A window is tested once it holds at least one frame.
		if (deltaTime >= 1.0 && _frameCountCrit > 0)
		{
			float frameRate = _frameCountCrit / deltaTime;

			// Inclusive check: at a threshold of 20, a window of exactly 20 fps counts. Example:
			// 15 frames in 1 s counts one slow window.
			if (frameRate <= _CriticalThreshold)
				_critFrames ++;

			// The reset happens only after a tested window, so a short span keeps adding frames
			// until it reaches a second.
			_lastUpdateCrit = Time.time;
			_frameCountCrit = 0;

		}
	}
}

public class AnalyticsSupportAdjust : AnalyticsSupport
{
	/// <summary>
	/// The event tokens are static and are filled in by Connect, so NewReward and NewIAPCompleted
	/// depend on Connect having run first.
	/// </summary>
	private static string APP_ID;

	private static string EVT_IN_APP;
	
	private static string EVT_AD_IMP;

	private Adjust _instance;
	
	public void Connect(PlayerProfile profile)
	{
		APP_ID = "YOUR_ADJUST_APP_TOKEN";
		EVT_IN_APP = "YOUR_IN_APP_EVENT_TOKEN";
		EVT_AD_IMP = "YOUR_AD_IMPRESSION_EVENT_TOKEN";

		// Adds the SDK component to the game's object and configures it. appDidLaunch then
		// receives the same settings, read back from the component.
		_instance = Game.inst.gameObject.AddComponent<Adjust>();
		_instance.logLevel = com.adjust.sdk.AdjustUtil.LogLevel.Error;
		_instance.appToken = APP_ID;
		_instance.environment = com.adjust.sdk.AdjustUtil.AdjustEnvironment.Production;
		_instance.eventBuffering = true;

		Adjust.appDidLaunch(_instance.appToken, _instance.environment, _instance.logLevel, _instance.eventBuffering);
	}

	public void NewEvent(string id, int value = 0)
	{
		// Only the id is passed on; value has no effect here.
		Adjust.trackEvent(id);
	}

	public void NewGame(BossData boss)
	{
	}

	public void NewGameOver(BossData boss, GameTotals totals)
	{
	}
	
	public void NewReward(PromoDef promo)
	{
		// Only free_gift promos are reported, as an ad-impression event; other promo types send
		// nothing.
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
			// Revenue is tracked only on success, using realPrice under the in-app event token.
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
		// Unity log messages are routed to the SDK's error handler, which submits at most 10
		// errors with stack trace and system info. Disconnect removes this callback by registering
		// null.
		GA.API.Debugging.SubmitErrors = true;
		GA.API.Debugging.SubmitErrorStackTrace = true;
		GA.API.Debugging.SubmitErrorSystemInfo = true;
		GA.API.Debugging.MaxErrorCount = 10;
		Application.RegisterLogCallback(GA.API.Debugging.HandleLog);
		
		List<Hashtable> errors = GA.API.GenericInfo.GetGenericInfo(string.Empty);
		
		// Each generic-info table is queued in the error category before the build and user id are
		// set.
		foreach (Hashtable error in errors)
			GA_Queue.AddItem(error,GA_Submit.CategoryType.GA_Error, false);
			
		SettingsGA.Build = CurrentBuildTarget.version; // Version of the game to display in GA web view
		SettingsGA.CustomUserID = true;
		// Events are attributed to the profile id.
		SettingsGA.SetCustomUserID(profile.id);
	}
	
	public void NewEvent(string id, int value)
	{
		GA.API.Design.NewEvent(id, value);
	}

	public void NewGame(BossData boss)
	{
		GA.API.Design.NewEvent("game_start:" + boss.id);
	}

	public void NewGameOver(BossData boss, GameTotals totals)
	{
		// Every game over sends the base event plus seven stats under one prefix. For a boss id
		// b1, the score goes to game_over:b1:score.
		var evt_go = "game_over:" + boss.id;

		GA.API.Design.NewEvent(evt_go);
		GA.API.Design.NewEvent(evt_go + ":throws", totals.throws);
		GA.API.Design.NewEvent(evt_go + ":water_used", totals.waterUsed);
		GA.API.Design.NewEvent(evt_go + ":kills", totals.killedEnemies);
		GA.API.Design.NewEvent(evt_go + ":coins", totals.pickedCoins);
		GA.API.Design.NewEvent(evt_go + ":jumps", totals.jumps);
		GA.API.Design.NewEvent(evt_go + ":score", totals.score);
		GA.API.Design.NewEvent(evt_go + ":distance", totals.coveredDistance);
	}

	public void NewReward(string id, int coins)
	{
		GA.API.Design.NewEvent(id, coins);
	}

	public void NewReward(PromoDef promo)
	{
		GA.API.Design.NewEvent("promo:" + promo.id + ":" + promo.currency, promo.amount);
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
			// The failure path allows a null product; it then sends an empty price, with
			// (noproduct) in place of the id.
			if(p != null)
				GA.API.Business.NewEvent("appstore:failed:"+paymentMethod+":"+p.id, p.pricetag, 1);
			else
				GA.API.Business.NewEvent("appstore:failed:"+paymentMethod+":(noproduct)", string.Empty, 1);
		}
	}
	
	public void NewPurchase(string id, int amount)
	{
		GA.API.Design.NewEvent(id, amount);
	}

	public void NewUse(string id)
	{
		GA.API.Design.NewEvent(id);
	}

	public void Disconnect()
	{
		Application.RegisterLogCallback(null);
	}
}

public class AnalyticsSupportGS : AnalyticsSupport
{
	// The GameSparks backend signs the player in.
	public void Connect(PlayerProfile profile)
	{
	}

	public void NewEvent(string id, int value)
	{
	}

	public void NewGame(BossData boss)
	{
		// Each event is a LogEventRequest keyed by name with chained attributes. Send(null) passes
		// no response handler, so the result is not observed here.
		Log("GAME_START").SetEventAttribute("BOSS", boss.id).Send(null);
	}

	public void NewGameOver(BossData boss, GameTotals totals)
	{
		Log("GAME_OVER").SetEventAttribute("BOSS", boss.id)
			.SetEventAttribute("THROWS", totals.throws)
			.SetEventAttribute("WATER_USED", totals.waterUsed)
			.SetEventAttribute("KILLS", totals.killedEnemies)
			.SetEventAttribute("COINS", totals.pickedCoins)
			.SetEventAttribute("JUMPS", totals.jumps)
			.SetEventAttribute("SCORE", totals.score)
			.SetEventAttribute("DISTANCE", (long) totals.coveredDistance)
			.Send(null);
	}

	public void NewReward(PromoDef promo)
	{
		Log("REWARD").SetEventAttribute("ID", promo.id).SetEventAttribute("CURRENCY", promo.currency.ToString()).SetEventAttribute("AMOUNT", promo.amount).Send(null);
	}

	public void NewReward(string id, int coins)
	{
		// Wraps the pair into a PromoDef with only id and amount set, so currency stays at its
		// default when the PromoDef overload sends it.
		NewReward(new PromoDef { id = id, amount = coins });
	}

	public void NewIAPInitiated(IAPDef p, string orderid, string paymentMethod)
	{
		Log("IAP_INITIATED").SetEventAttribute("ITEM", p.id).SetEventAttribute("ORDER", orderid).SetEventAttribute("METHOD", paymentMethod).Send(null);
	}

	public void NewIAPCompleted(IAPDef p, string orderid, string paymentMethod, bool success)
	{
		// One method covers both outcomes by choosing the event key, and a null product is
		// recorded as (noproduct).
		Log(success ? "IAP_COMPLETED" : "IAP_FAILED").SetEventAttribute("ITEM", p != null ? p.id : "(noproduct)").SetEventAttribute("ORDER", orderid).Send(null);
	}

	public void NewPurchase(string id, int amount)
	{
		Log("PURCHASE").SetEventAttribute("ITEM", id).SetEventAttribute("AMOUNT", amount).Send(null);
	}

	public void NewUse(string id)
	{
		Log("USE").SetEventAttribute("ITEM", id).Send(null);
	}

	public void Disconnect()
	{
	}

	/// <summary>
	/// Shared builder, so every method starts from a request that has only the event key set.
	/// </summary>
	private static LogEventRequest Log(string eventKey)
	{
		return new LogEventRequest().SetEventKey(eventKey);
	}
}

public class AnalyticsSupportTalkingData : AnalyticsSupport
{
	public void Connect(PlayerProfile profile)
	{
		// Starts the session with the build's channel id and ties it to the profile id; Disconnect
		// ends the session with OnEnd.
		TalkingData.OnStart("YOUR_TALKINGDATA_APP_ID", CurrentBuildTarget.channelId);
		TalkingData.SetAccount(profile.id);
	}

	public void NewEvent(string id, int value)
	{
	}

	public void NewGame(BossData boss)
	{
		TalkingData.OnEvent("game_start", new Hashtable { { "boss", boss.id } });
	}

	public void NewGameOver(BossData boss, GameTotals totals)
	{
		// The stats go as one event with a parameter table, rather than one event per stat.
		TalkingData.OnEvent("game_over", new Hashtable {
			{ "boss", boss.id }, { "throws", totals.throws }, { "water_used", totals.waterUsed },
			{ "kills", totals.killedEnemies }, { "coins", totals.pickedCoins }, { "jumps", totals.jumps },
			{ "score", totals.score }, { "distance", totals.coveredDistance } });
	}

	public void NewReward(PromoDef promo)
	{
		TalkingData.OnEvent("reward", new Hashtable { { "id", promo.id }, { "currency", promo.currency }, { "amount", promo.amount } });
	}

	public void NewReward(string id, int coins)
	{
		// Like the GameSparks version, currency is left at its default value.
		NewReward(new PromoDef { id = id, amount = coins });
	}

	public void NewIAPInitiated(IAPDef p, string orderid, string paymentMethod)
	{
		TalkingData.OnEvent("iap_initiated", new Hashtable { { "item", p.id }, { "order", orderid }, { "method", paymentMethod } });
	}

	public void NewIAPCompleted(IAPDef p, string orderid, string paymentMethod, bool success)
	{
		TalkingData.OnEvent(success ? "iap_completed" : "iap_failed", new Hashtable { { "item", p != null ? p.id : "(noproduct)" }, { "order", orderid } });
	}

	public void NewPurchase(string id, int amount)
	{
		TalkingData.OnEvent("purchase", new Hashtable { { "item", id }, { "amount", amount } });
	}

	public void NewUse(string id)
	{
		TalkingData.OnEvent("use", new Hashtable { { "item", id } });
	}

	public void Disconnect()
	{
		TalkingData.OnEnd();
	}
}
