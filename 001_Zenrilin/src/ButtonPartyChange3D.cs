/*
 * Adds a 3D character deck and a strip of element plates to the party switcher. SetPartyDeck hands
 * over the deck manager and its 2D anchor transforms. It must run before Init, which otherwise
 * skips all 3D setup, and before any button press, since the buttons use the manager without a
 * null check. Init lets the base class choose deckID, then starts the deck at that party, waits
 * for character loading and seeds the plates. Left and right presses are accepted only while
 * GetMovingFlg returns true. They raise an input-blocking filter, update the base view, then
 * animate the deck and plates with matching direction codes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zenrilin.Core.ViewModel;
// 継承クラス

public class ButtonPartyChange3D : ButtonPartyChange
{
    [HideInInspector]
    public PartyDeckManager party_deck_manager;
    public PartTypeManager part_type_manager;
    public List<int>[] element;

    /// <summary>
    /// 操作不能マネージャー
    /// </summary>
    [SerializeField]
    private GameObject no_touch_filter;

    [SerializeField]
    private Transform[] formation2d;
    [SerializeField]
    private Transform guest_formation;

    public void SetPartyDeck(PartyDeckManager obj)
    {
        party_deck_manager = obj;
        party_deck_manager.Set2DTransforms(formation2d);
        if(guest_formation != null)
        {
            // The guest anchor is optional; without it, no guest transform is passed on.
            party_deck_manager.SetGuestTransfrom(guest_formation);
        }
    }

    // 初期化関数
    public override void Init(int initDeckID = -1)
    {
        base.Init(initDeckID);

        // パーティデッキ初期化
        if (party_deck_manager != null)
        {   // id初期化
            // Must run after base.Init, which is what sets deckID.
            party_deck_manager.Init(deckID);

            // 画像読み込みを見守る
            StartCoroutine(ImageLoadWait());

            // ブレッド（属性用）
            if (part_type_manager != null)
            {   // よみこみサーブ
                element = party_deck_manager.getPartyListElement();
                // The index is set before Init because PartTypeManager.Init reads
                // element_list[index].
                part_type_manager.setIndex(party_deck_manager.getIndex());
                part_type_manager.Init(element);
            }
        }

    }

    /// <summary>
    /// Waits until every character has finished loading and then places the 3D characters and lifts the input filter.
    /// </summary>
    public IEnumerator ImageLoadWait()
    {
        bool flg = true;
        // キャラ画像のロードを待つ
        for (int i = 0; i < party_deck_manager.charas.Length; i++)
        {   // ロードが終わったかどうかを待つ
            // Characters are checked in order, polling once per frame; the loop ends only when
            // every bodyController reports initialized as true.
            while (party_deck_manager.charas[i].bodyController.initialized != flg)
            {
                yield return null;
            }
        }

        // ロードが終わったらいちを移動しておく
        party_deck_manager.SetChara3DPos();
        // Positions are applied only after all characters have loaded, and the filter is removed
        // last.
        if (no_touch_filter != null)
        {   // 消す
            no_touch_filter.SetActive(false);
        }
    }

    // 左ボタンを押したとき
    public override void ButtonLeft()
    {
        // 動いてなかったら
        if (party_deck_manager.GetMovingFlg())
        {   // 移動しない様にしておく
            StopCoroutine(SetNoTocuhFilter());
            StartCoroutine(SetNoTocuhFilter());

            // 情報を加工
            base.ButtonLeft();

            // Here code 0 goes with the left button and 1 with the right button, and the same code
            // is passed to the plate move.
            party_deck_manager.PartyMove(0);
            // プレートも動かす
            if (part_type_manager != null)
            {   // プレートの更新
                // The index is refreshed first so that the incoming plate shows the new party's
                // elements.
                part_type_manager.setIndex(party_deck_manager.getIndex());
                part_type_manager.PartTypeMove(0);
            }
        }
    }

    // 右ボタンを押したとき
    public override void ButtonRight()
    {
        // 動いてなかったら
        if (party_deck_manager.GetMovingFlg())
        {   // 移動しない様にしておく
            StopCoroutine(SetNoTocuhFilter());
            StartCoroutine(SetNoTocuhFilter());

            // 情報を加工
            base.ButtonRight();

            party_deck_manager.PartyMove(1);
            // プレートも動かす
            if (part_type_manager != null)
            {   // プレートの更新
                part_type_manager.setIndex(party_deck_manager.getIndex());
                part_type_manager.PartTypeMove(1);
            }
        }
    }

    // 動かしている間に操作できないようにする
    public IEnumerator SetNoTocuhFilter()
    {
        bool flg = true;
        // 曇らない様に
        if (no_touch_filter != null)
        {   // 消す
            // The filter goes up at once and comes down only after every character reports
            // initialized.
            no_touch_filter.SetActive(true);
        }

        // キャラ画像のロードを待つ
        for (int i = 0; i < party_deck_manager.charas.Length; i++)
        {   // ロードが終わったかどうかを待つ
            while (party_deck_manager.charas[i].bodyController.initialized != flg)
            {
                yield return null;
            }
        }

        if (no_touch_filter != null)
        {   // 消す
            no_touch_filter.SetActive(false);
        }
    }

}
