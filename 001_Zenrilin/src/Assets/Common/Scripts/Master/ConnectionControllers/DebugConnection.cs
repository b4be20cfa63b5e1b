using Assets.Common.Scripts.Model.Debug;
using Assets.Common.Scripts.Util;
using Zenrilin.Core.Const;

namespace Assets.Common.Scripts.Master.ConnectionControllers
{
    /// <summary>
    /// Inherits only the logging callbacks and defines no requests of its own.
    /// </summary>
    public class DebugConnection : DefaultConnection
    {
    }
}
