/*
 * Adds nothing to DefaultConnection and only inherits its two logging callbacks.
 */
using Assets.Common.Scripts.Util;

namespace Assets.Common.Scripts.Master.ConnectionControllers
{
    public class DebugConnection : DefaultConnection
    {
    }
}
