using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static Tests.Fields;

namespace Tests.Jobs
{
	public class FriendJobTest : JobTest
	{
		// From the friend menu, a player found by id (/user/searchfriend) gets a request
		// (/user/changefriendrequeststatus); the list (/user/getuserfriends) opens a new friend,
		// marked seen (/user/setfriendlistchecked), and makes it a favourite (/user/changefavoritestatus).
		[Fact]
		public void Friend_SearchAndRequestThenListAndFavourite()
		{
			UserState other = SignUp();
			other.UserBase["NickName"] = "Bob";
			UserState user = SignUp();
			Load(new DataCheck().GetMastersActionListenerEquip());
			Load(new UserinfoConnection().GetActionListenerUserBaseData(), new FriendConnection().GetActionListenerGetFriendBadgeInfo());
			Menu();
			UIManager friendUI = Scene<FriendSceneController>("FriendScene").sceneUI;
			FriendIndexPanelManager index = Register<FriendIndexPanelManager>(friendUI, "UI_Panel_FriendIndex");
			FriendSearchPanelManager search = Register<FriendSearchPanelManager>(friendUI, "UI_Panel_FriendSearch");
			FriendRequestPanelManager request = Register<FriendRequestPanelManager>(friendUI, "UI_Panel_FriendRequest");
			Set(request, "characterStatusInfo", Build<CharacterStatusInfo>(request.gameObject, "characterStatusInfo"));
			FriendListPanelManager list = Register<FriendListPanelManager>(friendUI, "UI_Panel_FriendList");
			ScrollViewFriendList rows = PooledList<ScrollViewFriendList, ButtonFriendList>(list.gameObject, "FriendRows", row =>
			{
				row.characterIcon = Build<CharacterIconBase>(row.gameObject, "characterIcon");
				row.characterIcon.gameObject.SetActive(true);
			});
			rows.gameObject.SetActive(true);
			Set(list, "scrollViewFriendList", rows);
			FriendInfoPanelManager info = Register<FriendInfoPanelManager>(friendUI, "UI_Panel_FriendInfo");
			Set(info, "characterStatusInfo", Build<CharacterStatusInfo>(info.gameObject, "characterStatusInfo"));
			Set(info, "deleteButton", ActiveButton(info.gameObject, "Button_Delete"));
			SimplePanelManager dialog = Register<SimplePanelManager>(SceneController.sharedUI, "UI_Panel_Simple");
			friendUI.Push<FriendIndexPanelManager>("UI_Panel_FriendIndex").Init();

			Press(index, "Button_04_Search");
			// The search takes the other player's id as typed text.
			search.transform.Find("friendIdLabel").GetComponent<UILabel>().text = other.GameId.ToString();
			Press(search, "Button_Search");
			// A found player closes the search panel and opens the request panel in its place.
			Assert.True(RunUntil(() => request.isActive && !search.isActive));
			Assert.Equal("Bob", Text(request, "userNameLabel"));
			Assert.Equal("ID:100,000,001", Text(request, "friendIdLabel"));
			Press(request, "Button_Request");
			Assert.True(RunUntil(() => !request.isActive));
			// The request is kept on both sides: the other player's incoming requests and this
			// user's sent list.
			Assert.Contains(other.FriendRequests, x => (int)x["GameId"] == user.GameId);
			Assert.Equal(new[] { other.GameId }, user.SentRequests);

			// The list holds Haruka (Data/user.json), new and not a favourite.
			Press(index, "Button_01_List");
			Assert.True(RunUntil(() => list.isActive));
			// The label shows the friend count against the list's limit, so one friend here.
			Assert.Equal("1/20人", Text(list, "sumLabel"));
			ButtonFriendList haruka = (ButtonFriendList)Assert.Single(rows.friendButtons);
			Press(list, haruka.gameObject);
			Assert.True(RunUntil(() => info.isActive));
			JObject friend = (JObject)user.Friends.Single();
			// Opening the friend's info has already cleared the new mark on the server copy.
			Assert.False((bool)friend["IsNew"]);
			// The label still offers to register, as the friend is not yet a favourite.
			Assert.Equal("お気に入り登録", Text(info, "favoriteLabel"));

			Press(info, "Button_Favorite");
			Assert.True(RunUntil(() => dialog.isActive));
			Assert.Equal("お気に入り登録しました", Text(dialog, "messageLabel"));
			// The favourite flag must reach the server state, the client's master data and the
			// row's marker.
			Assert.True((bool)friend["IsFavorite"]);
			Assert.True(System.masterData.UserFriends.Single().IsFavorite);
			Assert.True(((ButtonFriendList)rows.friendButtons.Single()).transform.Find("statusFavorite").gameObject.activeSelf);
		}
	}
}
