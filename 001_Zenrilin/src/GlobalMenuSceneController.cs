/*
 * Shows and hides the header, footer and title bar panels on sceneUI. Each Set method reuses the
 * stored panel while it is active, and otherwise inserts a new one at its Depth value before
 * refreshing it. Each End method removes a panel only if it exists and is active. The footer also
 * draws a telop from master data and shows it only when asked to.
 */
using System.Linq;
using Zenrilin.Core.ViewModel.Master;
using System;
using UnityEngine;

public class GlobalMenuSceneController :SceneController {

	public HeaderPanelManager headePanel;
	public FooterPanelManager footerPanel;
	public TitleBarPanelManager titleBarPanel;

	//ヘッダーを設定する
	public void SetHeader(){
		if (headePanel == null||!headePanel.isActive){
			headePanel=sceneUI.Insert<HeaderPanelManager>("UI_Panel_Header",(int)Depth.Header);
		}
		headePanel.UpdateParameter ();
	}
	//ヘッダーを終了する
	public void EndHeader(){
		if (headePanel != null&&headePanel.isActive) {
			sceneUI.Remove<HeaderPanelManager> (headePanel);
		}
	}
	//テロップをランダムで取得する
	string GetTelop(){
		TelopMasterViewModel[] telops=Singleton<SystemManager>.Instance.masterData.TelopMaster;
		if (telops == null||!telops.Any()) {
			return string.Empty;
		}
		//優先順位がついている場合
		if (telops.Any (x => x.Priority > 0)) {
			telops = telops.Where (x => x.Priority > 0).ToArray ();
		}
			
		//乱数を取ってランダムで取得する
		TelopMasterViewModel tu = telops.FirstToRandom ();
		return tu != null ? tu.Text : string.Empty;
	}
	//フッター
	public void SetFooter(bool isInformation=false){
		if (footerPanel == null||!footerPanel.isActive) {
			footerPanel = sceneUI.Insert<FooterPanelManager> ("UI_Panel_Footer", (int)Depth.Footer);
			// Init runs only on a freshly inserted footer. A reused panel just gets
			// UpdateParameter.
			footerPanel.Init ();
		}
		footerPanel.UpdateParameter ();
		var telopText = GetTelop ();

		// isInformation defaults to false, so SetHeaderFooter always ends the information display.
		if (string.IsNullOrEmpty (telopText) == false && isInformation == true) {
			SetInformation (telopText);
		} else {
			EndInformation ();
		}
	}
	public void EndFooter(){
		if (footerPanel != null && footerPanel.isActive) {
			sceneUI.Remove<FooterPanelManager> (footerPanel);
		}
	}

	//タイトルバー用
	public void SetTitleBar(string titleName,Action leftButtonAction=null,Action rightButtonAction=null,string rightSpriteName=null){
		// This overload fixes the left button sprite to "btn_back".
		SetTitleBar(titleName,leftButtonAction,"btn_back",rightButtonAction,rightSpriteName);
	}
	public void SetTitleBar(string titleName,Action leftButtonAction,string leftSpriteName,Action rightButtonAction,string rightSpriteName){
		if (titleBarPanel == null||!titleBarPanel.isActive) {
			titleBarPanel=sceneUI.Insert<TitleBarPanelManager>("UI_Panel_TitleBar",(int)Depth.TitleBar);
		}
		titleBarPanel.SetTitleName (titleName);
		// A null action hides that side's button instead of leaving an earlier one visible.
		if(leftButtonAction!=null){
			titleBarPanel.SetLeftButton (leftButtonAction,leftSpriteName);
		}else{
			titleBarPanel.EndLeftButton ();
		}
		if(rightButtonAction!=null){
			titleBarPanel.SetRightButton (rightButtonAction,rightSpriteName);
		}else{
			titleBarPanel.EndRightButton ();
		}
	}
	/// <summary>
	/// footerPanel must already exist, so SetFooter has to be called first.
	/// </summary>
	public void SetInformation(string telopText){
		footerPanel.SetInformation (telopText);
	}
	public void EndInformation(){
		footerPanel.EndInformation ();
	}
	public void EndTitleBar(){
		if (titleBarPanel != null&&titleBarPanel.isActive) {
			sceneUI.Remove<TitleBarPanelManager> (titleBarPanel);
		}
	}
	public void SetHeaderFooter(){
		SetHeader ();
		SetFooter ();
	}
	public void EndHeaderFooter(){
		EndHeader ();
		EndFooter ();
	}

	public void EndAll(){
		EndHeaderFooter ();
		EndTitleBar ();
	}

	/// <summary>
	/// Refreshes only the panels that have already been created.
	/// </summary>
	public void UpdateParameter(){
		if (headePanel != null) {
			headePanel.UpdateParameter ();
		}
		if (footerPanel != null) {
			footerPanel.UpdateParameter ();
		}
	}

	/// <summary>
	/// These values are passed as the insert depth. The title bar uses a lower value than the
	/// header and footer.
	/// </summary>
	public enum Depth{
		Header=200,
		Footer=201,
		TitleBar=100
	}
}
