/*
 * Keeps one multicast JsonData callback for each of the spar, gold, action and fight event types.
 * AddEvent chains a listener onto the matching event, RemoveEvent unchains it, and SendEvent
 * invokes every listener of that type with the data. Any other GameEventType value falls through
 * all three switches and does nothing.
 */
using UnityEngine;
using System;
using LitJson;

public class GlobalEvent
{

	event Action<JsonData> SPAR_UPDATE;
	event Action<JsonData> GOLD_UPDATE;
	event Action<JsonData> ACTION_UPDATE;
	event Action<JsonData> FIGHT_UPDATE;

	public void AddEvent(GameEventType type, Action<JsonData> action)
	{
		switch (type) {
		case GameEventType.spar:
			// The null branch and += have the same effect, since combining a delegate with null
			// yields the other delegate. Adding the same action twice makes it run twice per send.
			if (SPAR_UPDATE == null) {
				SPAR_UPDATE = action;
			} else {
				SPAR_UPDATE += action;
			}
			break;
		case GameEventType.gold:
			if (GOLD_UPDATE == null) {
				GOLD_UPDATE = action;
			} else {
				GOLD_UPDATE += action;
			}
			break;
		case GameEventType.action:
			if (ACTION_UPDATE == null) {
				ACTION_UPDATE = action;
			} else {
				ACTION_UPDATE += action;
			}
			break;
		case GameEventType.fight:
			if (FIGHT_UPDATE == null) {
				FIGHT_UPDATE = action;
			} else {
				FIGHT_UPDATE += action;
			}
			break;
		}
	}

	public void RemoveEvent(GameEventType type, Action<JsonData> action)
	{
		switch (type) {
		case GameEventType.spar:
			SPAR_UPDATE -= action;
			break;
		case GameEventType.gold:
			GOLD_UPDATE -= action;
			break;
		case GameEventType.action:
			ACTION_UPDATE -= action;
			break;
		case GameEventType.fight:
			FIGHT_UPDATE -= action;
			break;
		}
	}

	public void SendEvent(GameEventType type, JsonData data)
	{
		switch (type) {
		case GameEventType.spar:
			// The null check keeps a send with no listeners from throwing.
			if (SPAR_UPDATE != null) {
				SPAR_UPDATE (data);
			}
			break;
		case GameEventType.gold:
			if (GOLD_UPDATE != null) {
				GOLD_UPDATE (data);
			}
			break;
		case GameEventType.action:
			if (ACTION_UPDATE != null) {
				ACTION_UPDATE (data);
			}
			break;
		case GameEventType.fight:
			if (FIGHT_UPDATE != null) {
				FIGHT_UPDATE (data);
			}
			break;
		}
	}
}
