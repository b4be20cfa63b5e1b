/*
 * Groups several ActionListener requests with success and failure end callbacks, and a flag set
 * once all have finished.
 */
using System;

// ThreadManager用のクラス
public class ThreadAction
{
    // ActionListenerを複数格納できます
    public ActionListener[] ActionListeners { get; set; }

    public System.Action ListenersSuccessEnd { get; set; }
    public System.Action ListenersFailedEnd { get; set; }
    // 全てのリスナが完了して且つ、SUCCESS/FAILEDのコールバックが呼ばれたかどうか
    public bool ThreadAllEnd { get; set; }
}
