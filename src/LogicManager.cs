using System.Collections.Generic;
using UnityEngine;

public class LogicElement{
	public string id;
	public bool active;
	public bool done;
	/// <summary>
	/// Defaults to 1. Only the field is shown here; how it relates to activationCount is not set in
	/// this code.
	/// </summary>
	public int activation = 1;
	public string[] unlockLogic;
	public string[] unlockItem;
	public int activationCount;
	public GameObject go;
	public string name;
	public LE_Ambiente parent;
}

/// <summary>
/// Entry in a hidden-object list. InputManager matches id against the clicked GameObject's name.
/// </summary>
public class hoObject {
	public string id;
	public string name;
	public bool hidden;
	public int number;
}
public class InventoryItem:LogicElement{

}

public class LE_HiddenObject:LogicElement{
	/// <summary>
	/// InputManager reads "object", "profile" and "mask" here to choose the click handler; any
	/// other value makes clicks do nothing.
	/// </summary>
	public string type;
	public List<hoObject> hiddenObjects;
}
public class LE_Exit:LogicElement{

}
public class LE_Minigame:LogicElement{
	public int currentState;
}
public class LE_VistaRavvicinata:LogicElement{

}
public class LE_Object:LogicElement{

}
public class LE_Trigger:LogicElement{

}
public class LE_Dialogue:LogicElement{

}
public class LE_Monologue:LogicElement{

}
public class LE_Action:LogicElement{

}

/// <summary>
/// One scene, holding lists of every kind of logic element it contains.
/// </summary>
public class LE_Ambiente:LogicElement{
	public bool startingPoint;
	public List<LE_HiddenObject> hiddenObjects;
	public List<LE_Exit> exits;
	public List<LE_Minigame> minigames;
	public List<LE_VistaRavvicinata> visteRavvicinate;
	public List<LE_Object> objects;
	public List<LE_Trigger> triggers;
	public List<LE_Dialogue> dialogues;
	public List<LE_Monologue> monologues;
	public List<LE_Action> actions;
	public List<LogicElement> states;
}

public class Atto{
	/// <summary>
	/// Starting Ambiente
	/// </summary>
	public LE_Ambiente startingAbiente;
	public LE_Ambiente currentAmbiente;
	public string startingAmbienteName;
	public LogicElement currentActiveLogicLement;
	public List<LE_Ambiente> Ambienti;
	Dictionary<string, string> nameMap;
}
