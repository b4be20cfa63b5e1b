/*
 * Drives the evolution animation objects. Awake hides the icon group and every success message.
 * ShowIcon and ShowSucces each reveal one object and play its animation, and the private Play
 * resets the hidden state before replaying this object's own animation.
 */
using UnityEngine;

public class EvolutionAnimationController : MonoBehaviour
{
    public bool debug;

    public GameObject icons;
    public GameObject[] succesMessage;

    void Awake()
    {
        InitStateGameObject();
    }

    void InitStateGameObject()
    {
        icons.SetActive(false);
        foreach (var g in succesMessage)
        {
            g.SetActive(false);
        }
    }

    void Start()
    {
        
    }

    void Update()
    {
    }

    public void ShowIcon()
    {
        icons.SetActive(true);
        icons.animation.Play();
    }

    public void ShowSucces()
    {
        // Only the first success message is used, so the array needs at least one entry.
        succesMessage[0].SetActive(true);
        succesMessage[0].animation.Play();
    }

    private void Play()
    {
        InitStateGameObject();
        this.animation.Play();
    }
}
