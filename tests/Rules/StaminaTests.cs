using System;
using UnityEngine;
using Xunit;
using Zenrilin.Core.ViewModel.User;

namespace Tests.Rules
{
	/// <summary>
	/// Stamina recovery on the client: the global menu footer (one point per 300 s since the last
	/// heal, up to the maximum) and RecoveryTimer's heart count.
	/// </summary>
	public class StaminaTests : RulesTest
	{
		// Footer stamina: the shown stamina is the server's plus one per 300 s since the last heal,
		// never above the maximum; a value above it (limit break) is shown as it is.
		[Theory]
		[InlineData(10, 20, 0, 10)]
		[InlineData(10, 20, 290, 10)]
		[InlineData(10, 20, 310, 11)]
		[InlineData(10, 20, 910, 13)]
		[InlineData(10, 20, 100000, 20)]
		[InlineData(25, 20, 100000, 25)]
		public void Stamina_FooterRecoversOnePer300SecondsUpToMax(int stamina, int maxStamina, int secondsSinceHeal, int shown)
		{
			Master.UserBase = new UserBaseViewModel { Stamina = stamina, MaxStamina = maxStamina, StaminaLasthealtime = DateTime.Now.AddSeconds(-secondsSinceHeal) };
			FooterPanelManager footer = NewFooter();

			footer.Init();
			footer.UpdateParameter();
			EngineHost.RunFrames(2);

			Assert.Equal(shown, footer.dispStamina);
			string shownLabel = shown > maxStamina ? "staminaLabel_LimitBreak" : "staminaLabel_Now";
			Assert.Equal(shown.ToString(), Fields.Get<UILabel>(footer, shownLabel).text);
			Assert.Equal("/" + maxStamina, Fields.Get<UILabel>(footer, "staminaLabel_Max").text);
			Assert.Equal(Math.Min(1f, (float)shown / maxStamina), Fields.Get<UISprite>(footer, "staminaGaugeSprite").fillAmount);
			Assert.Equal(shown > maxStamina, Fields.Get<GameObject>(footer, "staminaWhite").activeSelf);
			Assert.Equal(shown < maxStamina, Fields.Get<GameObject>(footer, "hp_timer_label").activeSelf);
		}

		// RecoveryTimer: a heart once 300 s have passed (several for a longer gap, RoundToInt of
		// gap/300, halves to even); what is over a whole 300 s shortens the wait for the next.
		[Fact]
		public void RecoveryTimer_GivesAHeartPer300SecondsAndCarriesTheRest()
		{
			float frameStep = EngineHost.FrameStep;
			try
			{
				EngineHost.FrameStep = 50f;
				RecoveryTimer timer = ScriptableObject.CreateInstance<RecoveryTimer>();
				timer.Initialize();

				Assert.Equal(0, HeartsAt(timer, 300f));
				Assert.Equal(1, HeartsAt(timer, 400f));		// gap 400: 1 heart, next after 200 s
				Assert.Equal(1, HeartsAt(timer, 600f));
				Assert.Equal(2, HeartsAt(timer, 650f));		// gap 250: 1 heart, next after 300 s
				Assert.Equal(2, HeartsAt(timer, 950f));
				Assert.Equal(4, HeartsAt(timer, 1400f));	// gap 750: RoundToInt(2.5) = 2
				Assert.Equal(6, HeartsAt(timer, 1950f));	// gap 550 after a 150 s wait: RoundToInt(1.83) = 2
			}
			finally
			{
				EngineHost.FrameStep = frameStep;
			}
		}

		/// <summary>Runs frames up to the given real time, then the timer's per-frame update.</summary>
		static int HeartsAt(RecoveryTimer timer, float seconds)
		{
			EngineHost.RunUntil(() => Time.realtimeSinceStartup >= seconds, 100);
			timer.DoUpdate();
			return timer.hearts;
		}

		/// <summary>The global menu footer with the stamina widgets its Init, Update and gauge read.</summary>
		static FooterPanelManager NewFooter()
		{
			GameObject go = new GameObject("UI_Panel_Footer");
			go.SetActive(false);
			FooterPanelManager footer = go.AddComponent<FooterPanelManager>();
			Fields.Set(footer, "staminaGaugeSprite", new GameObject("Sprite_Stamina").AddComponent<UISprite>());
			Fields.Set(footer, "staminaLabel_Max", new GameObject("Label_StaminaMax").AddComponent<UILabel>());
			Fields.Set(footer, "staminaLabel_Now", new GameObject("Label_StaminaNow").AddComponent<UILabel>());
			Fields.Set(footer, "staminaLabel_LimitBreak", new GameObject("Label_StaminaLimitBreak").AddComponent<UILabel>());
			Fields.Set(footer, "staminaWhite", new GameObject("Sprite_StaminaWhite"));
			GameObject timerLabel = new GameObject("Label_HpTimer");
			timerLabel.AddComponent<UILabel>();
			Fields.Set(footer, "hp_timer_label", timerLabel);
			Fields.Set(footer, "hp_timer_sprite", new GameObject("Sprite_HpTimer"));
			go.SetActive(true);
			return footer;
		}
	}
}
