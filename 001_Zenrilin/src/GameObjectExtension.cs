using UnityEngine;

/// <summary>
/// Finds a component on a child picked by name.
/// </summary>
public static class GameObjectExtension
{
    /// <summary>
    /// The T of the first object named childName below gameObject, itself included, or null when
    /// there is none. Inactive objects are searched only with includeInactive.
    /// </summary>
    public static T GetComponentInGivenChild<T>(this GameObject gameObject, string childName, bool includeInactive = false) where T : Component
    {
        foreach (Transform child in gameObject.GetComponentsInChildren<Transform>(includeInactive))
        {
            if (child.name == childName)
            {
                return child.GetComponent<T>();
            }
        }
        return null;
    }

    public static T GetComponentInGivenChild<T>(this Component component, string childName, bool includeInactive = false) where T : Component
    {
        return component.gameObject.GetComponentInGivenChild<T>(childName, includeInactive);
    }
}
