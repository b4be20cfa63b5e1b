using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Jobs
{
	public class ArchiveJobTest : JobTest
	{
		// The menu's collection book item checks the app data, fetches the owned book
		// numbers (/menu/getbookcharacter) and opens ArchiveCharacterScene, whose list has one icon
		// per master character in book order, drawn only for the owned ones.
		[Fact]
		public void Archive_BookShowsEveryMasterCharacterAndDrawsTheOwnedOnes()
		{
			SignUp();
			Load(new DataCheck().GetMastersActionListenerEquip());
			Load(new MasterConnection().GetActionListenerGameStandardMaster(), new UserinfoConnection().GetActionListenerUserBaseData());
			Menu();
			UIManager menuUI = Scene<MenuSceneController>("MenuScene").sceneUI;
			MenuListPanelManager menuList = Register<MenuListPanelManager>(menuUI, "UI_Panel_MenuList");
			UIManager archiveUI = Scene<ArchiveCharacterSceneController>("ArchiveCharacterScene").sceneUI;
			ArchiveCharacterPanelManager book = Register<ArchiveCharacterPanelManager>(archiveUI, "UI_Panel_ArchiveCharacterList");
			book.archiveCharacterList = PooledList<ArchiveCharacterList, ArchiveCharacterIconBase>(book.gameObject, "ArchiveList");
			book.archiveCharacterList.gameObject.SetActive(true);
			menuUI.Push<MenuListPanelManager>("UI_Panel_MenuList");
			EngineHost.RunFrame();

			Press(menuList, "MenuItemType3");
			Assert.True(RunUntil(() => BaseScene.CurrentScene == "ArchiveCharacterScene" && book.isActive));

			// The user owns 1001-1004 and the doll 8101 (books 1-4 and 6); 1005 (book 5) is not owned.
			Assert.Equal(new long[] { 1, 2, 3, 4, 6 }, System.UserArchiveCharacterIds);
			Assert.Equal("5/6体", Text(book, "sumLabel"));
			ArchiveCharacterIconBase[] icons = book.archiveCharacterList.AllCharaIcons.ToArray();
			Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, icons.Select(x => x.charaMaster.BookNumber));
			Assert.Equal(new[] { true, true, true, true, false, true }, icons.Select(x => x.charaTexture.gameObject.activeSelf));
			Assert.Equal(new[] { false, false, false, false, true, false }, icons.Select(x => x.charaSprite.gameObject.activeSelf));
			Assert.Equal("No.5", icons[4].NumberLabel.text);
		}
	}
}
