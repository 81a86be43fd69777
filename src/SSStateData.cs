using System;

/// <summary>
/// One step of a tutorial group (see SSTutorialManager). Type is the step's behaviour: a WaitState
/// subclass, attached to its object inside SceneName (null: wherever that object is shown), or the
/// tutorial popup's controller for a GuideStateData. Data is what the step needs (a guide's talks).
/// </summary>
public class SSStateData {

	private Type m_Type;
	private string m_SceneName;
	private object m_Data;

	public SSStateData (Type type, string sceneName, object data) {
		m_Type = type;
		m_SceneName = sceneName;
		m_Data = data;
	}

	public Type Type {
		get {
			return m_Type;
		}
	}

	public string SceneName {
		get {
			return m_SceneName;
		}
	}

	public object Data {
		get {
			return m_Data;
		}
	}
}
