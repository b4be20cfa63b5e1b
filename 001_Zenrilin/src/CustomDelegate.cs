/*
 * Holds a serialized list of messages, each tagged with an event type; Exec runs only the messages
 * whose tag matches the given event and passes them the source component and the error flag.
 */
using UnityEngine;
using System;

[Serializable]
public class CustomDelegateMessage {
	public EventType eventType;
	public DelegateMessage delegateMessage;

	public enum EventType {
		Start,
		Enable,
		Disable,
	}
}

[Serializable]
public class CustomDelegate {

	[HideInInspector]
	public CustomDelegateMessage[] events;

	public void Exec(Component source, CustomDelegateMessage.EventType eventType, bool errorIfNotRecieved = false) {
		foreach (CustomDelegateMessage cdMessage in events) {
			if(cdMessage.eventType == eventType) {
				cdMessage.delegateMessage.Exec(source, errorIfNotRecieved);
			}
		}
	}
}
