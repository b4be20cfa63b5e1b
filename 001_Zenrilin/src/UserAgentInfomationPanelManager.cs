/*
 * Panel manager that keeps all inherited UIPanelManager behaviour unchanged.
 */
using UnityEngine;

public class UserAgentInfomationPanelManager : UIPanelManager{
}
