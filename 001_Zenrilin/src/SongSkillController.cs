/*
 * Follows the song's current element as reported by CRI Atom sequencer events, and tints the
 * effect materials to match. Awake collects the materials from child mesh and sprite renderers and
 * registers the event callback. Each event parses the element from the fifth tab-separated field,
 * then either recolors and moves the element marker or fades everything out. SetFinishBlowFactor
 * records a bonus when the attacker's element matches the song, and GetFinishBlowFactor returns
 * it. The fade flag set by FadeIn and FadeOut decides the alpha of later color changes.
 */
using UnityEngine;
using System.Linq;
using DG.Tweening;
using System.Collections.Generic;

public class SongSkillController : Singleton<SongSkillController>
{
    public Color[] effectColor;
    public bool debug;

    public GameObject effectText;
    public EffectElementTypeSong effectElementTypeSong;
    public ParticleSystem effectChangeColor;
    /// <summary>
    /// Mesh renderers contribute instance materials and sprite renderers contribute shared
    /// materials, so tweening the latter changes every renderer that uses them.
    /// </summary>
    private List<Material> effectMaterial;

    private int _currentSongElement = (int)ZenrilinCode.Element.赤;
    public int currentSongElement
    {
        get { return _currentSongElement; }
    }
    /// <summary>
    /// Holds the element from before the latest sequencer event; read by EffectChangeColor.
    /// </summary>
    private int _previousSongElement;

    public Vector3 positionEffectBonusOnChara;

    private float finishBlowFactor;

    private void Awake()
    {
        effectMaterial = new List<Material>();
        GetEffectMaterial();
        foreach (var item in effectMaterial)
        {
            item.DOColor(Color.white, "_TintColor", 0.5f);
        }
        EffectTextHide();
        effectElementTypeSong.Hide();

        // The tab separator registered here matches the Split in SequencerEventCallback.
        CriAtomExSequencer.SetEventCallback(SequencerEventCallback, "\t");
    }

    private void Start()
    {
        if (_currentSongElement == (int)ZenrilinCode.Element.None)
        {
            effectElementTypeSong.Hide();
        }
    }

    void SequencerEventCallback(string eventParamsString)
    {
        string[] eventParams = eventParamsString.Split('\t');
        // Events with five or fewer fields are ignored; int.Parse throws if the fifth field is not
        // an integer.
        if(eventParams.Count() > 4)
        {
            _previousSongElement = _currentSongElement;
            _currentSongElement = int.Parse(eventParams[4]);

            if (_currentSongElement != (int)ZenrilinCode.Element.None)
            {
                // Colors are indexed by element minus one, clamped at 0: element 3 uses
                // effectColor[2], and element 1 uses index 0.
                ChangeColorEffect(effectColor[Mathf.Max(_currentSongElement - 1, 0)]);
                ChangeEffeTypePosition();
                EffectChangeColor();
            }
            else
            {
                foreach (var item in effectMaterial)
                {
                    Color color = item.GetColor("_TintColor");
                    item.DOColor(new Color(color.r, color.g, color.b, 0), "_TintColor", 0.5f);
                }
                effectElementTypeSong.Hide();
            }
        }
    }

    public void ChangeColorEffect(Color color)
    {
        float alpha = 1;
        // While faded out the hue still changes but the alpha stays 0, so a later FadeIn shows the
        // latest hue.
        if(fade)
        {
            alpha = 0;
        }
        foreach (var item in effectMaterial)
        {
            item.DOColor(new Color(color.r, color.g, color.b, alpha), "_TintColor", 0.5f);
        }
        effectElementTypeSong.ChangeColor(color);
    }

    public void EffectChangeColor()
    {
        // The burst is skipped only when both the current and the previous element are None.
        if (_currentSongElement == (int)ZenrilinCode.Element.None && _previousSongElement == (int)ZenrilinCode.Element.None) return;
        effectChangeColor.gameObject.SetActive(true);
        effectChangeColor.Play();
    }

    /// <summary>
    /// The sender is not used; the method returns whatever the latest SetFinishBlowFactor call
    /// stored.
    /// </summary>
    public float GetFinishBlowFactor(EntityBase sender)
    {
        return finishBlowFactor;
    }

    public void SetFinishBlowFactor(EntityBase sender)
    {
        // On a match it plays this object's animation, shows the bonus text offset from the sender
        // and stores the sender's match factor; otherwise the factor is 1.
        if (sender.entityData.element == currentSongElement)
        {
            animation.Play();
            EffectTextShow();
            effectText.transform.position = sender.transform.position + positionEffectBonusOnChara;
            finishBlowFactor = sender.myFinishBlowData.match;
        }
        else
        {
            finishBlowFactor = 1;
        }
    }

    public void GetEffectMaterial()
    {
        MeshRenderer[] m = this.gameObject.gameObject.GetComponentsInChildren<MeshRenderer>(true);
        foreach (var item in m)
        {
            effectMaterial.Add(item.material);
        }
        SpriteRenderer[] s = this.gameObject.gameObject.GetComponentsInChildren<SpriteRenderer>(true);
        foreach (var item in s)
        {
            effectMaterial.Add(item.sharedMaterial);
        }
    }

    private void ChangeEffeTypePosition()
    {
        // Expects element values from 1 upward, since the index is element minus one.
        effectElementTypeSong.transform.position = WheelElementsUI.Instance.elementCenterPosition[_currentSongElement-1].position;
        if (WheelElementsUI.Instance.GetIsShowing())
        {
            effectElementTypeSong.Show();
        }
    }

    private void EffectTextShow()
    {
        effectText.SetActive(true);
        Invoke("EffectTextHide", 1.0f);
    }

    private void EffectTextHide()
    {
        effectText.SetActive(false);
    }

    bool fade = false;
    public void FadeIn()
    {
        fade = false;
        foreach (var item in effectMaterial)
        {
            Color color = item.GetColor("_TintColor");
            item.DOColor(new Color(color.r, color.g, color.b, 1), "_TintColor", 0.5f);
        }
    }
    public void FadeOut()
    {
        fade = true;
        foreach (var item in effectMaterial)
        {
            Color color = item.GetColor("_TintColor");
            item.DOColor(new Color(color.r, color.g, color.b, 0), "_TintColor", 0.5f);
        }
    }
}
