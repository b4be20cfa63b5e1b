using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using Assets.Common.Scripts.Core;
using UnityEngine;
using Xunit;

namespace Tests.Rules
{
	public class UtilityTests : RulesTest
	{
		// PlayerPrefsX: int, float and bool arrays are kept as one string joined with '|' and read back.
		[Fact]
		public void PlayerPrefsX_NumberAndBoolArraysRoundTripJoinedWithBar()
		{
			Assert.True(PlayerPrefsX.SetIntArray("ints", 1, -20, 300));
			Assert.True(PlayerPrefsX.SetFloatArray("floats", 1.5f, -0.25f));
			Assert.True(PlayerPrefsX.SetBoolArray("bools", true, false, true));

			Assert.Equal("1|-20|300", PlayerPrefs.GetString("ints"));
			Assert.Equal("True|False|True", PlayerPrefs.GetString("bools"));
			Assert.Equal(new[] { 1, -20, 300 }, PlayerPrefsX.GetIntArray("ints"));
			Assert.Equal(new[] { 1.5f, -0.25f }, PlayerPrefsX.GetFloatArray("floats"));
			Assert.Equal(new[] { true, false, true }, PlayerPrefsX.GetBoolArray("bools"));
		}

		// PlayerPrefsX: an empty array is refused and not stored; defaults fill only a missing key.
		[Fact]
		public void PlayerPrefsX_EmptyArrayIsNotStoredAndDefaultsApplyOnlyToAMissingKey()
		{
			Assert.False(PlayerPrefsX.SetIntArray("ints"));
			Assert.False(PlayerPrefs.HasKey("ints"));
			Assert.Empty(PlayerPrefsX.GetIntArray("ints"));
			Assert.Equal(new[] { 7, 7, 7 }, PlayerPrefsX.GetIntArray("ints", 7, 3));

			PlayerPrefsX.SetIntArray("ints", 4, 5);
			Assert.False(PlayerPrefsX.SetIntArray("ints"));
			Assert.Equal(new[] { 4, 5 }, PlayerPrefsX.GetIntArray("ints", 7, 3));
			Assert.Equal(new[] { false, false }, PlayerPrefsX.GetBoolArray("bools", false, 2));
			Assert.Equal(Vector3.zero, PlayerPrefsX.GetVector3("ints"));
		}

		// PlayerPrefsX: string arrays use '\n' unless a separator is given; an element holding the
		// separator comes back split.
		[Theory]
		[InlineData('\n', new[] { "a b", "c,d" }, "a b\nc,d", new[] { "a b", "c,d" })]
		[InlineData(',', new[] { "a b", "c" }, "a b,c", new[] { "a b", "c" })]
		[InlineData(',', new[] { "a", "c,d" }, "a,c,d", new[] { "a", "c", "d" })]
		public void PlayerPrefsX_StringArraysSplitOnTheirSeparator(char separator, string[] stored, string joined, string[] readBack)
		{
			if (separator == '\n')
			{
				Assert.True(PlayerPrefsX.SetStringArray("strings", stored));
				Assert.Equal(readBack, PlayerPrefsX.GetStringArray("strings"));
			}
			else
			{
				Assert.True(PlayerPrefsX.SetStringArray("strings", separator, stored));
				Assert.Equal(readBack, PlayerPrefsX.GetStringArray("strings", separator));
			}
			Assert.Equal(joined, PlayerPrefs.GetString("strings"));
		}

		// PlayerPrefsX as the game uses it: the finished tutorial panels, each name kept once.
		[Fact]
		public void PlayerPrefsX_TutorialPanelFlagsKeepEachNameOnce()
		{
			SystemManager system = Singleton<SystemManager>.Instance;
			Assert.False(system.GetTutorialEndPanel("Gacha"));

			system.SetTutorialEndPanel("Gacha");
			system.SetTutorialEndPanel("Party");
			system.SetTutorialEndPanel("Gacha");

			Assert.Equal("Gacha\nParty", PlayerPrefs.GetString("TutorialPanel"));
			Assert.True(system.GetTutorialEndPanel("Party"));
			Assert.False(system.GetTutorialEndPanel("Quest"));
			system.DeleteTutorialEndPanels();
			Assert.False(system.GetTutorialEndPanel("Gacha"));
		}

		// EnumEx.GetValue: the first EnumValue of the asked category (none = the one-value form);
		// no such attribute gives default(T).
		[Theory]
		[InlineData(SoundConst.SoundVoiceType.Battle_Attack, null, "バトル：攻撃")]
		[InlineData(SoundConst.SoundVoiceType.Battle_Attack, "CueName", "Battle_Attack")]
		[InlineData(SoundConst.SoundVoiceType.Gacha_Result, "CueSheetName", "Gacha_Result")]
		[InlineData(SoundConst.SoundVoiceType.Battle_Attack, "NoSuchCategory", null)]
		[InlineData(AssetBundleNameSelecter.AssetBundleCategory.HomeBg, "AssetBundleName", "Bg_HomeBg_{0}")]
		[InlineData(AssetBundleNameSelecter.AssetBundleCategory.HomeBg, null, null)]
		public void EnumEx_GetValueReadsTheAttributeOfTheCategory(Enum member, string category, string expected)
		{
			Assert.Equal(expected, member.GetValue<string>(category));
		}

		// EnumEx.GetValue converts to the asked type: Streaming decides whether a voice streams,
		// and a category-less ".acb" names the cue sheet file.
		[Fact]
		public void EnumEx_GetValueConvertsToTheAskedType()
		{
			Assert.True(SoundConst.SoundVoiceType.Fusion_Result.GetValue<bool>("Streaming"));
			Assert.False(SoundConst.SoundVoiceType.Battle_Attack.GetValue<bool>("Streaming"));
			Assert.Equal(".acb", SoundConst.CriWareExtensions.ACB.GetValue<string>());
			Assert.True(new ZenrilinCharacterGroupVoice(SoundConst.SoundVoiceType.Gacha_Result, 3).IsStreaming);
			Assert.Equal("CGV_3_Gacha_Result", new ZenrilinCharacterGroupVoice(SoundConst.SoundVoiceType.Gacha_Result, 3).GetCueName());
		}

		// EnumEx.ParseByValue: finds the member whose value (compared as text) matches in the
		// category, and throws when none does.
		[Fact]
		public void EnumEx_ParseByValueFindsTheMemberOrThrows()
		{
			Assert.Equal(SoundConst.CriWareExtensions.AWB, EnumEx.ParseByValue(typeof(SoundConst.CriWareExtensions), ".awb"));
			Assert.Equal(SoundConst.SoundVoiceType.Battle_Attack, EnumEx.ParseByValue(typeof(SoundConst.SoundVoiceType), "Battle_Attack", "CueName"));
			Assert.Equal(SoundConst.SoundVoiceType.Gacha_Result, EnumEx.ParseByValue(typeof(SoundConst.SoundVoiceType), "True", "Streaming"));
			Assert.Throws<ArgumentException>(() => EnumEx.ParseByValue(typeof(SoundConst.SoundVoiceType), "Battle_Attack"));
		}

		// Story markup: [Heart] becomes ♡ and [br] a line break; NGUI colour and symbol codes stay
		// for the label to read.
		[Theory]
		[InlineData("[Heart]", "♡")]
		[InlineData("Hello[br]world[br]", "Hello\nworld\n")]
		[InlineData("[ff0000]Thanks[Heart][-]", "[ff0000]Thanks♡[-]")]
		[InlineData("[heart][BR]", "[heart][BR]")]
		public void Story_ConvertSymbolTurnsMarkupIntoText(string body, string expected)
		{
			Assert.Equal(expected, new ConvertItem().ConvertSymbol(body));
		}

		// IEnumerableEx.Paginate: page n (from 1) of pageSize; a page of 0 or less is the first.
		[Theory]
		[InlineData(10, 1, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 })]
		[InlineData(10, 3, new[] { 21, 22, 23, 24, 25 })]
		[InlineData(10, 4, new int[0])]
		[InlineData(4, 0, new[] { 1, 2, 3, 4 })]
		public void Paginate_ReturnsTheAskedPage(int pageSize, int currentPage, int[] expected)
		{
			Assert.Equal(expected, Enumerable.Range(1, 25).Paginate(pageSize, currentPage).ToArray());
		}

		// IEnumerableEx.Paginate: at most 1000 elements; more is refused.
		[Fact]
		public void Paginate_RefusesMoreThanAThousandElements()
		{
			Assert.Equal(new[] { 1000 }, Enumerable.Range(1, 1000).Paginate(1, 1000).ToArray());
			Assert.Throws<ArgumentException>(() => Enumerable.Range(1, 1001).Paginate(10, 1));
			Assert.Throws<ArgumentNullException>(() => ((int[])null).Paginate(10, 1));
		}

		// _AES: OpenSSL-style text ("Salted__" + salt, AES-256-CBC, Base64) round-trips, takes a new
		// salt each time and reads what the openssl tool writes (enc -aes-256-cbc -md md5 -salt -base64).
		[Fact]
		public void AES_OpenSslTextRoundTripsAndReadsOpenSslOutput()
		{
			string plain = "{\"NickName\":\"ぜんりん\",\"StoryId\":12}";
			string first = OpenSsl.Encrypt(plain, "user-secret");
			string second = OpenSsl.Encrypt(plain, "user-secret");

			Assert.StartsWith("U2FsdGVkX1", first);
			Assert.NotEqual(first, second);
			Assert.Equal(plain, OpenSsl.Decrypt(first, "user-secret"));
			Assert.Equal(plain, OpenSsl.Decrypt(second, "user-secret"));
			Assert.Equal("{\"StoryId\":1}", OpenSsl.Decrypt("U2FsdGVkX1/cG8OdQfo2BnGMNuXezdTlrH8MmObs50M=", "secret-42"));
		}

		// _AES: another passphrase never gives the text back; mostly the padding check throws.
		[Fact]
		public void AES_WrongPassphraseDoesNotGiveBackTheText()
		{
			string plain = "{\"GameId\":624464018}";
			int thrown = 0;
			for (int i = 0; i < 20; i++)
			{
				string encrypted = OpenSsl.Encrypt(plain, "right-secret");
				try
				{
					Assert.NotEqual(plain, OpenSsl.Decrypt(encrypted, "wrong-secret"));
				}
				catch (CryptographicException)
				{
					thrown++;
				}
			}
			Assert.True(thrown > 0);
		}
	}

	/// <summary>
	/// EncriptControlLibrary._AES is internal to the game's assembly; its OpenSSL-style methods are
	/// called as they are, through reflection.
	/// </summary>
	static class OpenSsl
	{
		static readonly System.Type aes = typeof(SystemManager).Assembly.GetType("EncriptControlLibrary._AES", true);

		public static string Encrypt(string plainText, string passphrase)
		{
			return Call("OpenSSLEncrypt", plainText, passphrase);
		}

		public static string Decrypt(string encrypted, string passphrase)
		{
			return Call("OpenSSLDecrypt", encrypted, passphrase);
		}

		static string Call(string method, string text, string passphrase)
		{
			try
			{
				return (string)aes.GetMethod(method, BindingFlags.Public | BindingFlags.Static).Invoke(null, new object[] { text, passphrase });
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}
}
