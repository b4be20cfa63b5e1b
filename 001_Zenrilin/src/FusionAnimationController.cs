/*
 * Hides the icon object and every success message object on Awake and on Play, then shows and
 * animates them through ShowIcon and ShowSucces. ShowSucces uses only the first message in the
 * array.
 */
using UnityEngine;

public class FusionAnimationController : MonoBehaviour
{
    
    public GameObject icons;
    
    public GameObject[] succesMessage;
    
    void Awake ()
    {
        this.InitStateGameObject();
    }
    
    private void InitStateGameObject ()
    {
        this.icons.SetActive(false);
        GameObject[] array = this.succesMessage;
        int i = 0;
        while (i < array.Length) {
            GameObject gameObject = array [i];
            gameObject.SetActive(false);
            i++;
        }
    }
    
    void Start ()
    {
    }
    
    void Update ()
    {
    }
    
    public void ShowIcon ()
    {
        this.icons.SetActive(true);
        this.icons.animation.Play();
    }
    
    public void ShowSucces ()
    {
        this.succesMessage [0].SetActive(true);
        this.succesMessage [0].animation.Play();
    }
    
    /// <summary>
    /// Resets the child objects first, so each replay of this object's own animation starts with
    /// them hidden.
    /// </summary>
    private void Play ()
    {
        this.InitStateGameObject();
        base.animation.Play();
    }
}
