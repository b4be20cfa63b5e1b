using Assets.Common.Scripts.Master.ViewModel.Story;
using Tests.Server;
using Xunit;

namespace Tests.Rules
{
	public class StoryTests : ServerTest
	{
		// Job 17 (story): /story/playstory stores the story's talk with ConvertSymbol's markup
		// already turned into text, as StorySceneController asks for it.
		[Fact]
		public void Story_PlayStoryStoresTalkWithMarkupConverted()
		{
			SignUp();
			Assert.True(Execute(new StoryConnection().GetActionListenerPlayStory(1)));

			StoryInfoMasterViewModel story = Singleton<SystemManager>.Instance.masterData.StoryData;
			Assert.Equal("A new case comes in.\nLet's go!", story.StoryTalkMaster[0].Body);
			Assert.Equal("The square is quiet today.", story.StoryTalkMaster[1].Body);
			Assert.Equal("chara_1001", story.StoryImageMaster[0].ImageSrc);
		}
	}
}
