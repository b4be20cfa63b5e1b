using System;
using System.Linq;
using Assets.Common.Scripts.Master.ViewModel.Story;
using Tests.Jobs;
using UnityEngine;
using Xunit;
using static Tests.Fields;

namespace Tests.Rules
{
	public class StoryTests : JobTest
	{
		// Story: entering StoryScene (SceneManager.ChangeScene, StorySceneController.EnableScene)
		// sends /story/playstory, which stores the story's talk with ConvertSymbol's markup already
		// turned into text; then the story's sound download, and the character and background
		// bundles cached by the title's download load as blank textures into the controller's caches
		// before the story panel is pushed and its first line shows them.
		[Fact]
		public void Story_PlayStoryStoresTalkWithMarkupConverted()
		{
			SignUp();
			DownloadArt();
			StorySceneController scene = Scene<StorySceneController>("StoryScene");
			// The story panel as the scene file holds it: the process controller with its message
			// cell, fade filter, background, item and the three character slots.
			StoryMainPanelManager main = Register<StoryMainPanelManager>(scene.sceneUI, UIConst.PANEL_STORY_MAIN);
			StoryProcessController process = Build<StoryProcessController>(main.gameObject, "StoryProcess");
			process.cell = Build<StorylineCellManager>(process.gameObject, "Cell");
			process.filter = Build<FadeUISprite>(process.gameObject, "Filter");
			process.bg = Build<StoryBgController>(process.gameObject, "Bg");
			process.bg.bg = Build<UITextureSetter>(process.bg.gameObject, "BgTexture");
			process.item = Build<StoryItemController>(process.gameObject, "Item");
			Func<string, StoryCharacterController> slot = name =>
			{
				StoryCharacterController character = Build<StoryCharacterController>(process.gameObject, name);
				character.body = Build<UITextureSetter>(character.gameObject, "Body");
				character.face = Build<UITextureSetter>(character.gameObject, "Face");
				return character;
			};
			process.leftCharacter = slot("Left");
			process.centerCharacter = slot("Center");
			process.rightCharacter = slot("Right");
			process.gameObject.SetActive(true);
			Set(main, "processController", process);

			System.selectStoryId = 1;
			Singleton<SceneManager>.Instance.ChangeScene("StoryScene");
			Assert.True(RunUntil(() => main.isActive && process.bg.bg.uiTexture.mainTexture != null), "the story panel was not pushed");

			StoryInfoMasterViewModel story = System.masterData.StoryData;
			Assert.Equal("A new case comes in.\nLet's go!", story.StoryTalkMaster[0].Body);
			Assert.Equal("The square is quiet today.", story.StoryTalkMaster[1].Body);
			Assert.Equal("1001", story.StoryImageMaster[0].ImageSrc);
			// The one character bundle gave its five blank textures, the one background its blank.
			string[] names = Enumerable.Range(0, 5).Select(i => "Character_Adventure_1001_" + i).ToArray();
			Assert.Equal(names, scene.imageCache.Keys.OrderBy(x => x));
			Assert.All(names, x => Assert.Equal(x, scene.imageCache[x].name));
			Assert.Equal(new[] { 1 }, scene.imageBgCache.Keys);
			Assert.Equal("Bg_AdventureBg_1", scene.imageBgCache[1].name);
			// The first line shows them: the background and the left character's body.
			Assert.Same(scene.imageBgCache[1], process.bg.bg.uiTexture.mainTexture);
			Assert.Same(scene.imageCache["Character_Adventure_1001_0"], process.leftCharacter.body.uiTexture.mainTexture);
			Assert.Equal("StoryScene", BaseScene.CurrentScene);

			// A skip while the first line is still typing ends the story: a tap under the ending
			// fade no longer finishes the line and lets the story run on.
			Assert.False(process.cell.isEnd);
			process.Skip();
			process.Next();
			EngineHost.RunFrames(5);
			Assert.False(process.nextIcon.activeSelf);
		}
	}
}
