using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A value type represents a message sent to Unity from the web view.
/// UniWebView implements a simple protocol to help web view and Unity communication.
/// An URL with 'uniwebview://' prefix will be intercepted by UniWebView, and some message can be passed to
/// Unity in this protocol.
/// A normal message url looks like this: uniwebview://path?key1=value1&key2=value2
/// It contains a 'path' for general message and various key-value arguments.
/// This structure holds the path, args and also rawMessage.
/// </summary>
public struct UniWebViewMessage {
    /// <summary>
    /// Gets the raw message of uniwebview message protocol. Usually this is sent to you directly from the web
    /// view and you do not need to handle this by yourself.
    /// </summary>
    public string rawMessage { get; private set; }

    /// <summary>
    /// Gets the scheme of the raw message, typically 'uniwebview' in current version.
    /// </summary>
    public string scheme { get; private set; }

    /// <summary>
    /// Gets the path of the raw message.
    /// </summary>
    public string path { get; private set; }

    /// <summary>
    /// Gets a dictionary of message arguments with key and value.
    /// </summary>
    public Dictionary<string, string> args { get; private set; }
    
    /// <summary>
    /// Initializes a new instance of the <see cref="UniWebViewMessage"/> struct with raw message. It will try to
    /// parse the raw message to get scheme, path and arguments dictionary. If raw message is not valid with
    /// UniWebView Message Protocol, an error will be logged and a zero-content UniWebViewMessage structure will
    /// be returned.
    /// </summary>
    /// <param name="rawMessage">The url to be parsed, which should be a valid uniwebview message protocol
    /// string. Usually this is gotten directly from web view. You do not need to handle this kind of parsing yourself.
    /// </param>
    public UniWebViewMessage(string rawMessage) {
        this.rawMessage = rawMessage;
        // rawMessage must be non-null, because Split is called on it.
        var splitedString = rawMessage.Split(new string[]{"://"}, System.StringSplitOptions.None);

        // Without "://" only rawMessage is set. scheme, path and args keep their default null.
        if (splitedString.Length >= 2) {
            scheme = splitedString[0];

            //In case there is "://" in body params, merge from 1 to end to rebuild them into body.
            var body = string.Empty;
            for (var bodyCombining = 1; bodyCombining < splitedString.Length; bodyCombining++) {
                body += splitedString[bodyCombining];
            }

            // Only the text before the first '?' is the path, and only the segment after it is
            // parsed for arguments.
            var pathSplit = body.Split('?');
            path = pathSplit[0];

            args = new Dictionary<string, string>();
            if (pathSplit.Length > 1) {
                var splited = pathSplit[1].Split('&');
                foreach (var arg in splited) {
                    var keyValue = arg.Split('=');
                    // Pairs without '=' are skipped. A repeated key keeps its last value. Only
                    // values are unescaped, not keys.
                    if (keyValue.Length > 1) {
                        args[keyValue[0]] = WWW.UnEscapeURL(keyValue[1]);
                    }
                }
            }
        }
        else {
            Debug.LogError("Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage);
        }
    }
}
