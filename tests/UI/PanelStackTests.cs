using System.Linq;
using Xunit;

namespace Tests.UI
{
	public class PanelStackTests : UITest
	{
		// A panel of no kind of its own; UIManager handles every panel alike.
		public class TestPanel : UIPanelManager
		{
		}

		/// <summary>
		/// A panel registered in the UI as a scene holds it, with its alpha tweens for pushing in
		/// (group 1) and popping out (group 2).
		/// </summary>
		static TestPanel Panel(UIManager ui, string name)
		{
			TestPanel panel = Register<TestPanel>(ui, name);
			TweenAlpha push = panel.gameObject.AddComponent<TweenAlpha>();
			push.from = 0f;
			push.tweenGroup = SceneController.Order.Window;
			panel.gameObject.AddComponent<TweenAlpha>().tweenGroup = SceneController.Order.Sheet;
			return panel;
		}

		// Push stacks a panel at the top depth + depthStep, Insert at a given depth keeps
		// the rack sorted, Pop takes the top off; touches are locked while the tweens run.
		[Fact]
		public void PanelStack_PushInsertPopKeepDepthOrder()
		{
			UIManager ui = Scene<CachingDebugSceneController>(SceneName.CACHING_DEBUG_SCENE).sceneUI;
			TestPanel a = Panel(ui, "A"), b = Panel(ui, "B"), c = Panel(ui, "C");
			ui.Init(SceneName.CACHING_DEBUG_SCENE);
			Assert.False(a.gameObject.activeSelf);

			ui.Push("A");
			ui.Push("B");
			Assert.True(ui.noTouchFilter.collider.enabled);
			Assert.Equal(15, ui.noTouchFilter.depth);
			Assert.True(RunUntil(() => !ui.noTouchFilter.collider.enabled, 10));
			ui.Insert<TestPanel>("C", 7);
			Assert.True(RunUntil(() => !ui.noTouchFilter.collider.enabled, 10));

			Assert.Equal(new[] { "A", "C", "B" }, ui.displayedPanelListInfo.Select(x => x.name));
			Assert.Equal(new[] { 5, 7, 10 }, ui.displayedPanelListInfo.Select(x => x.panel.depth));
			Assert.Equal(1f, b.panel.alpha);

			Assert.Same(b, ui.Pop());
			Assert.True(RunUntil(() => !b.gameObject.activeSelf, 10));
			Assert.False(b.isActive);
			Assert.Same(c, ui.GetTopmostPanel());
			Assert.Equal(12, ui.CalculateNextDepth());
		}
	}
}
