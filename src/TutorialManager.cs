using System.Collections;
using UnityEngine;

/// <summary>
/// Shows one tutorial message at a time.
/// </summary>
public static class TutorialManager
{
    public static bool GameOver;

    private static CanvasTutoMessage s_message;
    private static bool s_waiting;

    /// <summary>
    /// waitAnswer: the message is only closed by WaitEndOfMessage, not by a plain screen press.
    /// </summary>
    public static CanvasTutoMessage ShowTutoMessage(string message, GuardExpression expression, bool waitAnswer = false)
    {
        HideTutoMessage();
        s_message = ResourcesManager.Instance.Instantiate<CanvasTutoMessage>(ResourcesCollection.UI, ResourcesUI.CanvasTutoMessage);
        s_message.Initialize(message, expression);
        s_waiting = waitAnswer;
        return s_message;
    }

    public static void HideTutoMessage()
    {
        if (s_message != null)
            Object.Destroy(s_message.gameObject);
        s_message = null;
        s_waiting = false;
    }

    public static bool IsWaitingMessage()
    {
        return s_waiting;
    }

    /// <summary>
    /// Waits from the next frame until a screen press closes the message.
    /// </summary>
    public static IEnumerator WaitEndOfMessage()
    {
        s_waiting = true;
        do
            yield return null;
        while (s_message != null && !InputsManager.Instance.InputScreen0.OnDown);
        HideTutoMessage();
    }
}
