/*
 * Loads the game's XML data into the runtime: act layouts, inventory items, hidden-object lists,
 * hints, dialogue and monologue phrases, and translated names. Fresh-game data comes from Unity
 * Resources text assets under Data/, while the two continue loaders for acts and items read
 * per-profile save files from Application.persistentDataPath. Results are either returned (an
 * Atto, phrase lists, id lists) or written straight into static fields on LogicManager and
 * TranslationManager or into the assigned DialogueManager. The act, item, hidden-object and hint
 * loaders overwrite the shared actXml field, so it holds only the document parsed last; the
 * dialogue, monologue and name loaders parse into a local of the same name instead.
 * LoadHiddenobjectXml needs LogicManager.currentActiveLogicElement to be set before it is called.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using Hayate;

/// <summary>
/// MonoBehaviour that publishes itself through the static _instance, so other scripts can call the
/// loaders without holding a scene reference.
/// </summary>
public class XMLReader : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; if more than one XMLReader exists, whichever Awake runs last is the one
	/// published.
	/// </summary>
	public static XMLReader _instance;
	/// <summary>
	/// Replaced by every act, item, hidden-object and hint load, so it only ever reflects the most
	/// recent of those calls.
	/// </summary>
	private XmlDocument actXml;
	/// <summary>
	/// Written to by LoadDialogueXml and LoadMonologueXml; it must be assigned, for example in the
	/// Inspector, before either runs or they throw when setting its fields.
	/// </summary>
	public DialogueManager _dialogueManager;

	// Use this for initialization
	void Awake()
	{
		// Assigned in Awake rather than Start because Unity runs every Awake before any Start, so
		// other components can already reach the reader in their own Start.
		_instance = this;
	}

	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// Builds an Atto from the Resources asset Data/Act/&lt;xmlName&gt;. The expected shape is an
	/// atto root with starting and time attributes, whose children are environment elements with an
	/// id, each holding typed child elements that become the lists on LE_Ambiente.
	/// </summary>
	public Atto LoadActXml(string xmlName)
	{
		string resourcePath = "Data/Act/";
		
		// Resources.Load takes a path without file extension, relative to a Resources folder; a
		// missing asset or one that is not a TextAsset makes the as-cast yield null.
		TextAsset textAsset = Resources.Load(resourcePath + xmlName) as TextAsset;

		actXml = Utility.CreateXmlDocument(textAsset);
		
		// Matches only a root element named exactly atto; any other root gives null, and the
		// attribute read below then throws.
		XmlNode nodeAtto = actXml.SelectSingleNode("atto");
		
		Atto atto = new Atto();
		
		atto.Ambienti = new List<LE_Ambiente>();

		// Both starting and time are required on atto; a missing one makes Attributes[...] return
		// null and .Value throw NullReferenceException.
		atto.startingAmbienteName = nodeAtto.Attributes["starting"].Value;
		// Exact, case-sensitive comparison: only "day" sets daytime, so "Day" or "night" both give
		// false. This is a static flag, so loading an act changes global state as a side effect.
		LogicManager.daytime = (nodeAtto.Attributes["time"].Value == "day") ? true : false;

		// Every child node of atto becomes one LE_Ambiente; each must be an element with an id,
		// since comments or text nodes have null Attributes and would throw at the id read.
		foreach(XmlNode nodeAmbiente in nodeAtto)
		{
			LE_Ambiente ambiente = new LE_Ambiente();
			
			ambiente.id = nodeAmbiente.Attributes["id"].Value;

			// All nine lists are created up front, so an environment with no children of some kind
			// still exposes an empty list rather than null.
			ambiente.hiddenObjects = new List<LE_HiddenObject>();
			ambiente.exits = new List<LE_Exit>();
			ambiente.minigames = new List<LE_Minigame>();
			ambiente.visteRavvicinate = new List<LE_VistaRavvicinata>();
			ambiente.objects = new List<LE_Object>();
			ambiente.triggers = new List<LE_Trigger>();
			ambiente.dialogues = new List<LE_Dialogue>();
			ambiente.monologues = new List<LE_Monologue>();
			ambiente.actions = new List<LE_Action>();
			
			// Left empty on this path: there is no branch below for state elements, unlike
			// LoadContinueActXml.
			ambiente.states = new List<LogicElement>();
			
			// Each child is matched by exact element name; names matching no branch are skipped
			// without error. The branches are separate ifs rather than else-ifs, so each node is
			// tested against all of them.
			foreach(XmlNode node in nodeAmbiente)
			{
				//ho
				if(node.Name == "hiddenobject")
				{
					LE_HiddenObject hiddenObject = new LE_HiddenObject();
					
					// Every attribute on a child is optional; a missing one leaves the field at
					// whatever the LE_HiddenObject constructor set.
					if(node.Attributes["id"] != null)
					{
						hiddenObject.id = node.Attributes["id"].Value;
					}
					if(node.Attributes["active"] != null)
					{
						// Only the exact lowercase text "true" gives true; resource files use this
						// form, while LoadContinueActXml expects "True".
						hiddenObject.active = (node.Attributes["active"].Value == "true") ? true : false;
					}
					if(node.Attributes["done"] != null)
					{
						hiddenObject.done = (node.Attributes["done"].Value == "true") ? true : false;
					}
					if(node.Attributes["unlockLogic"] != null)
					{
						// Split on commas with no trimming or removal of empty entries: "a,b"
						// gives {"a","b"}, while "a, b" keeps the space in " b".
						hiddenObject.unlockLogic = node.Attributes["unlockLogic"].Value.Split(new char[]{','});
					}
					if(node.Attributes["unlockItem"] != null)
					{
						hiddenObject.unlockItem = node.Attributes["unlockItem"].Value.Split(new char[]{','});
					}
					
					ambiente.hiddenObjects.Add(hiddenObject);
				}
				
				//exit
				if(node.Name == "exit")
				{
					// Exits, minigames, close views, objects, dialogues, monologues and actions
					// below are parsed with the same five attributes as hidden objects, each into
					// its own list.
					LE_Exit exit = new LE_Exit();
					
					if(node.Attributes["id"] != null)
					{
						exit.id = node.Attributes["id"].Value;
					}
					if(node.Attributes["active"] != null)
					{
						exit.active = (node.Attributes["active"].Value == "true") ? true : false;
					}
					if(node.Attributes["done"] != null)
					{
						exit.done = (node.Attributes["done"].Value == "true") ? true : false;
					}
					if(node.Attributes["unlockLogic"] != null)
					{
						exit.unlockLogic = node.Attributes["unlockLogic"].Value.Split(new char[]{','});
					}
					if(node.Attributes["unlockItem"] != null)
					{
						exit.unlockItem = node.Attributes["unlockItem"].Value.Split(new char[]{','});
					}
					
					ambiente.exits.Add(exit);
				}
				
				//minigame
				if(node.Name == "minigame")
				{
					LE_Minigame minigame = new LE_Minigame();
					
					if(node.Attributes["id"] != null)
					{
						minigame.id = node.Attributes["id"].Value;
					}
					if(node.Attributes["active"] != null)
					{
						minigame.active = (node.Attributes["active"].Value == "true") ? true : false;
					}
					if(node.Attributes["done"] != null)
					{
						minigame.done = (node.Attributes["done"].Value == "true") ? true : false;
					}
					if(node.Attributes["unlockLogic"] != null)
					{
						minigame.unlockLogic = node.Attributes["unlockLogic"].Value.Split(new char[]{','});
					}
					if(node.Attributes["unlockItem"] != null)
					{
						minigame.unlockItem = node.Attributes["unlockItem"].Value.Split(new char[]{','});
					}

					ambiente.minigames.Add(minigame);
				}
				
				//vista
				if(node.Name == "vista")
				{
					LE_VistaRavvicinata vista = new LE_VistaRavvicinata();
					
					if(node.Attributes["id"] != null)
					{
						vista.id = node.Attributes["id"].Value;
					}
					if(node.Attributes["active"] != null)
					{
						vista.active = (node.Attributes["active"].Value == "true") ? true : false;
					}
					if(node.Attributes["done"] != null)
					{
						vista.done = (node.Attributes["done"].Value == "true") ? true : false;
					}
					if(node.Attributes["unlockLogic"] != null)
					{
						vista.unlockLogic = node.Attributes["unlockLogic"].Value.Split(new char[]{','});
					}
					if(node.Attributes["unlockItem"] != null)
					{
						vista.unlockItem = node.Attributes["unlockItem"].Value.Split(new char[]{','});
					}
					
					ambiente.visteRavvicinate.Add(vista);
				}
				
				//object
				if(node.Name == "object")
				{
					LE_Object ob = new LE_Object();
					
					if(node.Attributes["id"] != null)
					{
						ob.id = node.Attributes["id"].Value;
					}
					if(node.Attributes["active"] != null)
					{
						ob.active = (node.Attributes["active"].Value == "true") ? true : false;
					}
					if(node.Attributes["done"] != null)
					{
						ob.done = (node.Attributes["done"].Value == "true") ? true : false;
					}
					if(node.Attributes["unlockLogic"] != null)
					{
						ob.unlockLogic = node.Attributes["unlockLogic"].Value.Split(new char[]{','});
					}
					if(node.Attributes["unlockItem"] != null)
					{
						ob.unlockItem = node.Attributes["unlockItem"].Value.Split(new char[]{','});
					}
					
					ambiente.objects.Add(ob);
				}
				
				// Triggers read the same five attributes plus an integer activation.
				if(node.Name == "trigger")
				{
					LE_Trigger trigg = new LE_Trigger();
					
					if(node.Attributes["id"] != null)
					{
						trigg.id = node.Attributes["id"].Value;
					}
					if(node.Attributes["active"] != null)
					{
						trigg.active = (node.Attributes["active"].Value == "true") ? true : false;
					}
					if(node.Attributes["done"] != null)
					{
						trigg.done = (node.Attributes["done"].Value == "true") ? true : false;
					}
					if(node.Attributes["unlockLogic"] != null)
					{
						trigg.unlockLogic = node.Attributes["unlockLogic"].Value.Split(new char[]{','});
					}
					if(node.Attributes["unlockItem"] != null)
					{
						trigg.unlockItem = node.Attributes["unlockItem"].Value.Split(new char[]{','});
					}
					if(node.Attributes["activation"] != null)
					{
						// Convert.ToInt32 throws FormatException on non-numeric text such as "2x"
						// and OverflowException beyond the int range, aborting the whole act load.
						trigg.activation = Convert.ToInt32(node.Attributes["activation"].Value);
					}
					
					ambiente.triggers.Add(trigg);
				}
				
				//dialogue
				if(node.Name == "dialogue")
				{
					LE_Dialogue dialogue = new LE_Dialogue();
					
					if(node.Attributes["id"] != null)
					{
						dialogue.id = node.Attributes["id"].Value;
					}
					if(node.Attributes["active"] != null)
					{
						dialogue.active = (node.Attributes["active"].Value == "true") ? true : false;
					}
					if(node.Attributes["done"] != null)
					{
						dialogue.done = (node.Attributes["done"].Value == "true") ? true : false;
					}
					if(node.Attributes["unlockLogic"] != null)
					{
						dialogue.unlockLogic = node.Attributes["unlockLogic"].Value.Split(new char[]{','});
					}
					if(node.Attributes["unlockItem"] != null)
					{
						dialogue.unlockItem = node.Attributes["unlockItem"].Value.Split(new char[]{','});
					}
					
					ambiente.dialogues.Add(dialogue);
				}
				
				//monologue
				if(node.Name == "monologue")
				{
					LE_Monologue monologue = new LE_Monologue();
					
					if(node.Attributes["id"] != null)
					{
						monologue.id = node.Attributes["id"].Value;
					}
					if(node.Attributes["active"] != null)
					{
						monologue.active = (node.Attributes["active"].Value == "true") ? true : false;
					}
					if(node.Attributes["done"] != null)
					{
						monologue.done = (node.Attributes["done"].Value == "true") ? true : false;
					}
					if(node.Attributes["unlockLogic"] != null)
					{
						monologue.unlockLogic = node.Attributes["unlockLogic"].Value.Split(new char[]{','});
					}
					if(node.Attributes["unlockItem"] != null)
					{
						monologue.unlockItem = node.Attributes["unlockItem"].Value.Split(new char[]{','});
					}
					
					ambiente.monologues.Add(monologue);
				}
				
				//action
				if(node.Name == "action")
				{
					LE_Action action = new LE_Action();
					
					if(node.Attributes["id"] != null)
					{
						action.id = node.Attributes["id"].Value;
					}
					if(node.Attributes["active"] != null)
					{
						action.active = (node.Attributes["active"].Value == "true") ? true : false;
					}
					if(node.Attributes["done"] != null)
					{
						action.done = (node.Attributes["done"].Value == "true") ? true : false;
					}
					if(node.Attributes["unlockLogic"] != null)
					{
						action.unlockLogic = node.Attributes["unlockLogic"].Value.Split(new char[]{','});
					}
					if(node.Attributes["unlockItem"] != null)
					{
						action.unlockItem = node.Attributes["unlockItem"].Value.Split(new char[]{','});
					}
					
					ambiente.actions.Add(action);
				}
			}
			
			// Added only after all its children are read, so Ambienti keeps the XML order of
			// environments.
			atto.Ambienti.Add(ambiente);
		}

		
		return atto;
	}
	
	/// <summary>
	/// Rebuilds an Atto from the current profile's save file instead of a Resources asset; xmlName
	/// is not used. With profile name p1 it reads &lt;persistentDataPath&gt;/p1.xml. Parsing
	/// mirrors LoadActXml except that booleans expect "True", state elements are kept, and triggers
	/// also read activationCount.
	/// </summary>
	public Atto LoadContinueActXml(string xmlName)
	{
		// HOEngine.profileList and currentProfile must already point at a valid profile; an
		// out-of-range index throws before any file is touched.
		string path = Application.persistentDataPath + "/" + HOEngine.profileList[HOEngine.currentProfile].profileName + ".xml";
		
		// File.OpenText throws FileNotFoundException when no act has been saved for this profile.
		StreamReader reader = File.OpenText(path);
		string xmlText = reader.ReadToEnd();
		reader.Close();
		
		XmlDocument doc = new XmlDocument();
		// With no resolver, XmlDocument does not fetch external DTDs or entities referenced by the
		// saved text.
		doc.XmlResolver = null;
		doc.LoadXml(xmlText);

		// The parsed save replaces the shared actXml field just as the Resources path does.
		actXml = doc;
		
		XmlNode nodeAtto = actXml.SelectSingleNode("atto");
		
		Atto atto = new Atto();
		
		atto.Ambienti = new List<LE_Ambiente>();

		atto.startingAmbienteName = nodeAtto.Attributes["starting"].Value;
		LogicManager.daytime = (nodeAtto.Attributes["time"].Value == "day") ? true : false;

		foreach(XmlNode nodeAmbiente in nodeAtto)
		{
			LE_Ambiente ambiente = new LE_Ambiente();
			
			ambiente.id = nodeAmbiente.Attributes["id"].Value;

			ambiente.hiddenObjects = new List<LE_HiddenObject>();
			ambiente.exits = new List<LE_Exit>();
			ambiente.minigames = new List<LE_Minigame>();
			ambiente.visteRavvicinate = new List<LE_VistaRavvicinata>();
			ambiente.objects = new List<LE_Object>();
			ambiente.triggers = new List<LE_Trigger>();
			ambiente.dialogues = new List<LE_Dialogue>();
			ambiente.monologues = new List<LE_Monologue>();
			ambiente.actions = new List<LE_Action>();
			
			ambiente.states = new List<LogicElement>();
			
			foreach(XmlNode node in nodeAmbiente)
			{
				//ho
				if(node.Name == "hiddenobject")
				{
					LE_HiddenObject hiddenObject = new LE_HiddenObject();
					
					if(node.Attributes["id"] != null)
					{
						hiddenObject.id = node.Attributes["id"].Value;
					}
					if(node.Attributes["active"] != null)
					{
						// Case-sensitive "True", the form .NET's Boolean.ToString produces; a
						// lowercase "true" here reads as false.
						hiddenObject.active = (node.Attributes["active"].Value == "True") ? true : false;
					}
					if(node.Attributes["done"] != null)
					{
						hiddenObject.done = (node.Attributes["done"].Value == "True") ? true : false;
					}
					if(node.Attributes["unlockLogic"] != null)
					{
						hiddenObject.unlockLogic = node.Attributes["unlockLogic"].Value.Split(new char[]{','});
					}
					if(node.Attributes["unlockItem"] != null)
					{
						hiddenObject.unlockItem = node.Attributes["unlockItem"].Value.Split(new char[]{','});
					}
					
					ambiente.hiddenObjects.Add(hiddenObject);
				}
				
				//exit
				if(node.Name == "exit")
				{
					LE_Exit exit = new LE_Exit();
					
					if(node.Attributes["id"] != null)
					{
						exit.id = node.Attributes["id"].Value;
					}
					if(node.Attributes["active"] != null)
					{
						exit.active = (node.Attributes["active"].Value == "True") ? true : false;
					}
					if(node.Attributes["done"] != null)
					{
						exit.done = (node.Attributes["done"].Value == "True") ? true : false;
					}
					if(node.Attributes["unlockLogic"] != null)
					{
						exit.unlockLogic = node.Attributes["unlockLogic"].Value.Split(new char[]{','});
					}
					if(node.Attributes["unlockItem"] != null)
					{
						exit.unlockItem = node.Attributes["unlockItem"].Value.Split(new char[]{','});
					}
					
					ambiente.exits.Add(exit);
				}
				
				//minigame
				if(node.Name == "minigame")
				{
					LE_Minigame minigame = new LE_Minigame();
					
					if(node.Attributes["id"] != null)
					{
						minigame.id = node.Attributes["id"].Value;
					}
					if(node.Attributes["active"] != null)
					{
						minigame.active = (node.Attributes["active"].Value == "True") ? true : false;
					}
					if(node.Attributes["done"] != null)
					{
						minigame.done = (node.Attributes["done"].Value == "True") ? true : false;
					}
					if(node.Attributes["unlockLogic"] != null)
					{
						minigame.unlockLogic = node.Attributes["unlockLogic"].Value.Split(new char[]{','});
					}
					if(node.Attributes["unlockItem"] != null)
					{
						minigame.unlockItem = node.Attributes["unlockItem"].Value.Split(new char[]{','});
					}

					ambiente.minigames.Add(minigame);
				}
				
				//vista
				if(node.Name == "vista")
				{
					LE_VistaRavvicinata vista = new LE_VistaRavvicinata();
					
					if(node.Attributes["id"] != null)
					{
						vista.id = node.Attributes["id"].Value;
					}
					if(node.Attributes["active"] != null)
					{
						vista.active = (node.Attributes["active"].Value == "True") ? true : false;
					}
					if(node.Attributes["done"] != null)
					{
						vista.done = (node.Attributes["done"].Value == "True") ? true : false;
					}
					if(node.Attributes["unlockLogic"] != null)
					{
						vista.unlockLogic = node.Attributes["unlockLogic"].Value.Split(new char[]{','});
					}
					if(node.Attributes["unlockItem"] != null)
					{
						vista.unlockItem = node.Attributes["unlockItem"].Value.Split(new char[]{','});
					}
					
					ambiente.visteRavvicinate.Add(vista);
				}
				
				//object
				if(node.Name == "object")
				{
					LE_Object ob = new LE_Object();
					
					if(node.Attributes["id"] != null)
					{
						ob.id = node.Attributes["id"].Value;
					}
					if(node.Attributes["active"] != null)
					{
						ob.active = (node.Attributes["active"].Value == "True") ? true : false;
					}
					if(node.Attributes["done"] != null)
					{
						ob.done = (node.Attributes["done"].Value == "True") ? true : false;
					}
					if(node.Attributes["unlockLogic"] != null)
					{
						ob.unlockLogic = node.Attributes["unlockLogic"].Value.Split(new char[]{','});
					}
					if(node.Attributes["unlockItem"] != null)
					{
						ob.unlockItem = node.Attributes["unlockItem"].Value.Split(new char[]{','});
					}
					
					ambiente.objects.Add(ob);
				}
				
				if(node.Name == "trigger")
				{
					LE_Trigger trigg = new LE_Trigger();
					
					if(node.Attributes["id"] != null)
					{
						trigg.id = node.Attributes["id"].Value;
					}
					if(node.Attributes["active"] != null)
					{
						trigg.active = (node.Attributes["active"].Value == "True") ? true : false;
					}
					if(node.Attributes["done"] != null)
					{
						trigg.done = (node.Attributes["done"].Value == "True") ? true : false;
					}
					if(node.Attributes["unlockLogic"] != null)
					{
						trigg.unlockLogic = node.Attributes["unlockLogic"].Value.Split(new char[]{','});
					}
					if(node.Attributes["unlockItem"] != null)
					{
						trigg.unlockItem = node.Attributes["unlockItem"].Value.Split(new char[]{','});
					}
					if(node.Attributes["activation"] != null)
					{
						trigg.activation = Convert.ToInt32(node.Attributes["activation"].Value);
					}
					// activationCount is read only on this path, so a freshly loaded act leaves it
					// at the LE_Trigger default.
					if(node.Attributes["activationCount"] != null)
					{
						trigg.activationCount = Convert.ToInt32(node.Attributes["activationCount"].Value);
					}
					
					ambiente.triggers.Add(trigg);
				}
				
				//dialogue
				if(node.Name == "dialogue")
				{
					LE_Dialogue dialogue = new LE_Dialogue();
					
					if(node.Attributes["id"] != null)
					{
						dialogue.id = node.Attributes["id"].Value;
					}
					if(node.Attributes["active"] != null)
					{
						dialogue.active = (node.Attributes["active"].Value == "True") ? true : false;
					}
					if(node.Attributes["done"] != null)
					{
						dialogue.done = (node.Attributes["done"].Value == "True") ? true : false;
					}
					if(node.Attributes["unlockLogic"] != null)
					{
						dialogue.unlockLogic = node.Attributes["unlockLogic"].Value.Split(new char[]{','});
					}
					if(node.Attributes["unlockItem"] != null)
					{
						dialogue.unlockItem = node.Attributes["unlockItem"].Value.Split(new char[]{','});
					}
					
					ambiente.dialogues.Add(dialogue);
				}
				
				//monologue
				if(node.Name == "monologue")
				{
					LE_Monologue monologue = new LE_Monologue();
					
					if(node.Attributes["id"] != null)
					{
						monologue.id = node.Attributes["id"].Value;
					}
					if(node.Attributes["active"] != null)
					{
						monologue.active = (node.Attributes["active"].Value == "True") ? true : false;
					}
					if(node.Attributes["done"] != null)
					{
						monologue.done = (node.Attributes["done"].Value == "True") ? true : false;
					}
					if(node.Attributes["unlockLogic"] != null)
					{
						monologue.unlockLogic = node.Attributes["unlockLogic"].Value.Split(new char[]{','});
					}
					if(node.Attributes["unlockItem"] != null)
					{
						monologue.unlockItem = node.Attributes["unlockItem"].Value.Split(new char[]{','});
					}
					
					ambiente.monologues.Add(monologue);
				}
				
				//action
				if(node.Name == "action")
				{
					LE_Action action = new LE_Action();
					
					if(node.Attributes["id"] != null)
					{
						action.id = node.Attributes["id"].Value;
					}
					if(node.Attributes["active"] != null)
					{
						action.active = (node.Attributes["active"].Value == "True") ? true : false;
					}
					if(node.Attributes["done"] != null)
					{
						action.done = (node.Attributes["done"].Value == "True") ? true : false;
					}
					if(node.Attributes["unlockLogic"] != null)
					{
						action.unlockLogic = node.Attributes["unlockLogic"].Value.Split(new char[]{','});
					}
					if(node.Attributes["unlockItem"] != null)
					{
						action.unlockItem = node.Attributes["unlockItem"].Value.Split(new char[]{','});
					}
					
					ambiente.actions.Add(action);
				}
				
				//state
				if(node.Name == "state")
				{
					// state elements become plain LogicElement entries in ambiente.states; only
					// this continue loader fills that list.
					LogicElement state = new LogicElement();
					
					if(node.Attributes["id"] != null)
					{
						state.id = node.Attributes["id"].Value;
					}
					if(node.Attributes["active"] != null)
					{
						state.active = (node.Attributes["active"].Value == "True") ? true : false;
					}
					if(node.Attributes["done"] != null)
					{
						state.done = (node.Attributes["done"].Value == "True") ? true : false;
					}
					if(node.Attributes["unlockLogic"] != null)
					{
						state.unlockLogic = node.Attributes["unlockLogic"].Value.Split(new char[]{','});
					}
					if(node.Attributes["unlockItem"] != null)
					{
						state.unlockItem = node.Attributes["unlockItem"].Value.Split(new char[]{','});
					}
					
					ambiente.states.Add(state);
				}
			}
			
			atto.Ambienti.Add(ambiente);
		}

		
		return atto;
	}
	
	/// <summary>
	/// Fills LogicManager.ActInventoryItemList from Data/Items/ITEMS, taking only the item elements
	/// under the scene whose id equals the currently loaded Unity level name.
	/// </summary>
	public void LoadItemsXml()
	{
		string xmlName = "ITEMS";
		
		string resourcePath = "Data/Items/";
		
		TextAsset textAsset = Resources.Load(resourcePath + xmlName) as TextAsset;

		actXml = Utility.CreateXmlDocument(textAsset);
		
		XmlNode nodeItems = actXml.SelectSingleNode("items");
		
		// Replaced before the search, so earlier items are dropped even if no scene matches.
		LogicManager.ActInventoryItemList = new List<InventoryItem>();
		
		foreach(XmlNode nodeScene in nodeItems)
		{
			// With the active scene named Hall, only children of the element with id "Hall" are
			// read; every child of items needs an id attribute or this line throws.
			if(nodeScene.Attributes["id"].Value == Application.loadedLevelName)
			{
				foreach(XmlNode nodeItem in nodeScene)
				{
					InventoryItem curItem = new InventoryItem();
					
					if(nodeItem.Attributes["id"] != null)
					{
						curItem.id = nodeItem.Attributes["id"].Value;
					}
					if(nodeItem.Attributes["active"] != null)
					{
						// Lowercase "true" as in the other Resources files.
						curItem.active = (nodeItem.Attributes["active"].Value == "true") ? true : false;
					}
					if(nodeItem.Attributes["done"] != null)
					{
						curItem.done = (nodeItem.Attributes["done"].Value == "true") ? true : false;
					}
					if(nodeItem.Attributes["name"] != null)
					{
						curItem.name = nodeItem.Attributes["name"].Value;
					}
						
					LogicManager.ActInventoryItemList.Add(curItem);
				}
			}
		}
	}
	
	/// <summary>
	/// Save-file counterpart of LoadItemsXml: reads
	/// &lt;persistentDataPath&gt;/&lt;profileName&gt;_items.xml, whose items root holds item
	/// elements directly with no per-scene grouping, and whose booleans are read as "True".
	/// </summary>
	public void LoadContinueItemsXml()
	{
		string path = Application.persistentDataPath + "/" + HOEngine.profileList[HOEngine.currentProfile].profileName + "_items.xml";
		
		StreamReader reader = File.OpenText(path);
		string xmlText = reader.ReadToEnd();
		reader.Close();
		
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(xmlText);
		
		actXml = doc;

		XmlNode nodeItems = actXml.SelectSingleNode("items");
		
		LogicManager.ActInventoryItemList = new List<InventoryItem>();
		
		// Declared outside the loop but given a new InventoryItem on each pass, so no list entry
		// shares an object with another.
		InventoryItem curItem = null;
		
		foreach(XmlNode nodeItem in nodeItems)
		{
			curItem = new InventoryItem();
			
			if(nodeItem.Attributes["id"] != null)
			{
				curItem.id = nodeItem.Attributes["id"].Value;
			}
			if(nodeItem.Attributes["active"] != null)
			{
				curItem.active = (nodeItem.Attributes["active"].Value == "True") ? true : false;
			}
			if(nodeItem.Attributes["done"] != null)
			{
				curItem.done = (nodeItem.Attributes["done"].Value == "True") ? true : false;
			}
			if(nodeItem.Attributes["name"] != null)
			{
				curItem.name = nodeItem.Attributes["name"].Value;
			}
				
			LogicManager.ActInventoryItemList.Add(curItem);
		}
	}
	
	/// <summary>
	/// Fills the hidden-object list of LogicManager.currentActiveLogicElement from
	/// Data/HiddenObject/HIDDEN_OBJECTS_ENG, using the scene element whose id equals hoName. That
	/// element must already be an LE_HiddenObject; otherwise the casts throw InvalidCastException,
	/// or NullReferenceException if it is null.
	/// </summary>
	public void LoadHiddenobjectXml(string hoName)
	{
		string xmlName = "HIDDEN_OBJECTS_ENG";
		
		string resourcePath = "Data/HiddenObject/";
		
		TextAsset textAsset = Resources.Load(resourcePath + xmlName) as TextAsset;

		actXml = Utility.CreateXmlDocument(textAsset);
		
		XmlNode nodeHidden = actXml.SelectSingleNode("ho");
		
		LE_HiddenObject ho = new LE_HiddenObject();
		
		Debug.Log("nome " + hoName);
		
		foreach(LogicElement element in LogicManager.ActLogicElemetsList)
		{
			if(element.id == hoName)
			{
				ho = (LE_HiddenObject)element;
			}
			
			Debug.Log("ok");
			break;
		}
		
		((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects = new List<hoObject>();
		
		// The list on the active element is replaced before matching, so an hoName with no scene
		// leaves it empty. Every scene needs an id, and a matching scene must also carry type.
		foreach(XmlNode nodeScene in nodeHidden)
		{
			if(nodeScene.Attributes["id"].Value == hoName)
			{
				((LE_HiddenObject)LogicManager.currentActiveLogicElement).type = nodeScene.Attributes["type"].Value;
				
				// Each child of the matched scene becomes one hoObject, appended in document
				// order.
				foreach(XmlNode nodeHo in nodeScene)
				{
					hoObject curHo = new hoObject();

					if(nodeHo.Attributes["id"] != null)
					{
						curHo.id = nodeHo.Attributes["id"].Value;
					}
					if(nodeHo.Attributes["name"] != null)
					{
						curHo.name = nodeHo.Attributes["name"].Value;
					}
					if(nodeHo.Attributes["hidden"] != null)
					{
						// Lowercase "true"; any other text, including "True", gives false.
						curHo.hidden = (nodeHo.Attributes["hidden"].Value == "true") ? true : false;
					}
					if(nodeHo.Attributes["numbers"] != null)
					{
						// Read from the attribute numbers into the field number, with the same
						// Convert.ToInt32 failure rules as trigger activation.
						curHo.number = Convert.ToInt32(nodeHo.Attributes["numbers"].Value);
					}
						
					((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects.Add(curHo);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the ids of all entries listed for hoName in the same Resources file, without
	/// touching the active logic element. An entry missing id still adds string.Empty, so the
	/// result has one slot per child; with no matching scene the list is empty.
	/// </summary>
	public List<string> LoadHiddenobjectXmlContinue(string hoName)
	{
		string xmlName = "HIDDEN_OBJECTS_ENG";
		
		string resourcePath = "Data/HiddenObject/";
		
		TextAsset textAsset = Resources.Load(resourcePath + xmlName) as TextAsset;

		actXml = Utility.CreateXmlDocument(textAsset);
		
		XmlNode nodeHidden = actXml.SelectSingleNode("ho");
		
		LE_HiddenObject ho = new LE_HiddenObject();
		
		Debug.Log("nome " + hoName);
		
		foreach(LogicElement element in LogicManager.ActLogicElemetsList)
		{
			if(element.id == hoName)
			{
				ho = (LE_HiddenObject)element;
			}
			
			Debug.Log("ok");
			break;
		}
		
		// Filled in document order; if several scenes share hoName, their ids are concatenated and
		// duplicates are kept.
		List<string> foundedHOs = new List<string>();
		
		foreach(XmlNode nodeScene in nodeHidden)
		{
			if(nodeScene.Attributes["id"].Value == hoName)
			{
				foreach(XmlNode nodeHo in nodeScene)
				{
					string curHo = string.Empty;

					if(nodeHo.Attributes["id"] != null)
					{
						curHo = nodeHo.Attributes["id"].Value;
					}
						
					foundedHOs.Add(curHo);
				}
			}
		}
		
		return foundedHOs;
	}
	
	/// <summary>
	/// Replaces LogicManager.NewHintsList with entries from Data/Hints/NewHintsAll under the child
	/// of HINTS whose id equals chapterName. Each entry's parent attribute is stored in the name
	/// field of the LogicElement.
	/// </summary>
	public void LoadHintsXml(string chapterName)
	{
		string xmlName = "NewHintsAll";
		
		string resourcePath = "Data/Hints/";
		
		TextAsset textAsset = Resources.Load(resourcePath + xmlName) as TextAsset;

		actXml = Utility.CreateXmlDocument(textAsset);
		
		XmlNode nodeHints = actXml.SelectSingleNode("HINTS");
		
		// Reset before the search, so an unknown chapter leaves an empty list.
		LogicManager.NewHintsList = new List<LogicElement>();
		
		Debug.Log("nome capitolo " + chapterName);
		
		foreach(XmlNode nodeHint in nodeHints)
		{
			if(nodeHint.Attributes["id"].Value == chapterName)
			{
				foreach(XmlNode node in nodeHint)
				{
						LogicElement newHint = new LogicElement();
						
						if(node.Attributes["id"] != null)
						{
							newHint.id = node.Attributes["id"].Value;
						}
						if(node.Attributes["parent"] != null)
						{
							newHint.name = node.Attributes["parent"].Value;
						}
						
						LogicManager.NewHintsList.Add(newHint);
						
						Debug.Log("Added Hint: " + newHint.id);
				}
			}
		}
	}
	
	/// <summary>
	/// Loads one dialogue by id into _dialogueManager.currentDialogo. The asset name is DL followed
	/// directly by HOEngine.langPath with no separator, so language selection depends entirely on
	/// that suffix.
	/// </summary>
	public void LoadDialogueXml(string dialogueName)
	{
		string resourcePath = "Data/Dialogue/";
		
		TextAsset textAsset = Resources.Load(resourcePath + "DL" + HOEngine.langPath) as TextAsset;
		
		// Replaced before the search, so an unknown dialogueName leaves it empty instead of
		// keeping the previous dialogue.
		_dialogueManager.currentDialogo = new List<fraseDialogo>();
		fraseDialogo frase;
		
		// This local shadows the actXml field, so loading dialogue leaves the field's last parsed
		// document in place.
		XmlDocument actXml = Utility.CreateXmlDocument(textAsset);
		
		XmlNode node = actXml.SelectSingleNode("DL");
		
		foreach(XmlNode nodeDialogue in node)
		{
			// If several DL children share the id, all their phrases are appended in order into
			// one list.
			if(nodeDialogue.Attributes["id"].Value == dialogueName)
			{
				foreach(XmlNode fraseNode in nodeDialogue)
				{
					frase = new fraseDialogo();
				
					if(fraseNode.Attributes["id"] != null)
					{
						frase.id = fraseNode.Attributes["id"].Value;
					}
					if(fraseNode.Attributes["character"] != null)
					{
						frase.character = fraseNode.Attributes["character"].Value;
					}
					if(fraseNode.Attributes["show"] != null)
					{
						frase.show = (fraseNode.Attributes["show"].Value == "true") ? true : false;
					}
					if(fraseNode.Attributes["pos"] != null)
					{
						frase.pos = fraseNode.Attributes["pos"].Value;
					}
					if(fraseNode.Attributes["audio"] != null)
					{
						frase.audio = (fraseNode.Attributes["audio"].Value == "true") ? true : false;
					}
					if(fraseNode != null)
					{
						// InnerText joins all text inside the phrase element, so any nested markup
						// is flattened to plain text.
						frase.frase = fraseNode.InnerText;
					}
					
					Debug.Log(frase.frase);
					
					_dialogueManager.currentDialogo.Add(frase);
				}
			}
		}
	}
	
	/// <summary>
	/// Loads every monologue phrase for the current Unity scene into
	/// _dialogueManager.currentActMonologues, keyed by phrase id, from
	/// Data/Monologue/ML&lt;langPath&gt;.
	/// </summary>
	public void LoadMonologueXml()
	{
		string resourcePath = "Data/Monologue/";
		
		TextAsset textAsset = Resources.Load(resourcePath + "ML" + HOEngine.langPath) as TextAsset;
		
		// New dictionary on each call; a scene with no ML entry leaves it empty and does not
		// change currentMonologueChar.
		_dialogueManager.currentActMonologues = new Dictionary<string, fraseDialogo>();
		fraseDialogo frase;
		
		XmlDocument actXml = Utility.CreateXmlDocument(textAsset);
		
		XmlNode node = actXml.SelectSingleNode("ML");
		
		// Counts phrases across all matching scenes, so only the very first phrase read sets the
		// monologue character.
		int i = 0;
		
		foreach(XmlNode nodeMonologue in node)
		{
			if(nodeMonologue.Attributes["id"].Value == Application.loadedLevelName)
			{
				foreach(XmlNode fraseNode in nodeMonologue)
				{
					frase = new fraseDialogo();
				
					if(fraseNode.Attributes["id"] != null)
					{
						frase.id = fraseNode.Attributes["id"].Value;
					}
					if(fraseNode.Attributes["character"] != null)
					{
						frase.character = fraseNode.Attributes["character"].Value;
					}
					if(fraseNode.Attributes["show"] != null)
					{
						frase.show = (fraseNode.Attributes["show"].Value == "true") ? true : false;
					}
					if(fraseNode.Attributes["pos"] != null)
					{
						frase.pos = fraseNode.Attributes["pos"].Value;
					}
					if(fraseNode != null)
					{
						frase.frase = fraseNode.InnerText;
					}
					
					Debug.Log(frase.frase);
					
					// Dictionary.Add throws ArgumentException when two phrases for the scene share
					// an id, stopping the load partway.
					_dialogueManager.currentActMonologues.Add(frase.id, frase);
					
					// Post-increment: the test sees 0 only on the first phrase. For phrases m1,
					// m2, m3, i is 0, 1, 2 at the test, so only m1's character is kept.
					if(i++ == 0)
					{
						_dialogueManager.currentMonologueChar = frase.character;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Same parsing and asset as LoadDialogueXml, but the phrases go into a fresh list that is
	/// returned, leaving the DialogueManager's current dialogue untouched.
	/// </summary>
	public List<fraseDialogo> LoadCSDialogueXml(string dialogueName)
	{
		string resourcePath = "Data/Dialogue/";
		
		TextAsset textAsset = Resources.Load(resourcePath + "DL" + HOEngine.langPath) as TextAsset;

		List<fraseDialogo> curDialogue = new List<fraseDialogo>();
		fraseDialogo frase;
		
		XmlDocument actXml = Utility.CreateXmlDocument(textAsset);
		
		XmlNode node = actXml.SelectSingleNode("DL");
		
		foreach(XmlNode nodeDialogue in node)
		{
			if(nodeDialogue.Attributes["id"].Value == dialogueName)
			{
				foreach(XmlNode fraseNode in nodeDialogue)
				{
					frase = new fraseDialogo();
				
					if(fraseNode.Attributes["id"] != null)
					{
						frase.id = fraseNode.Attributes["id"].Value;
					}
					if(fraseNode.Attributes["character"] != null)
					{
						frase.character = fraseNode.Attributes["character"].Value;
					}
					if(fraseNode.Attributes["show"] != null)
					{
						frase.show = (fraseNode.Attributes["show"].Value == "true") ? true : false;
					}
					if(fraseNode.Attributes["pos"] != null)
					{
						frase.pos = fraseNode.Attributes["pos"].Value;
					}
					if(fraseNode.Attributes["audio"] != null)
					{
						frase.audio = (fraseNode.Attributes["audio"].Value == "true") ? true : false;
					}
					if(fraseNode != null)
					{
						frase.frase = fraseNode.InnerText;
					}
					
					Debug.Log(frase.frase);
					
					curDialogue.Add(frase);
				}
			}
		}

		// Empty when no DL child matches dialogueName.
		return curDialogue;
	}
	
	/// <summary>
	/// Builds an id-to-name map for sceneName from Data/Name/NAMES&lt;langPath&gt; and assigns it
	/// to TranslationManager.NamesList, replacing any previous map even when the scene is not
	/// found.
	/// </summary>
	public void LoadNamesXml(string sceneName)
	{
		string resourcePath = "Data/Name/";
		
		TextAsset textAsset = Resources.Load(resourcePath + "NAMES" + HOEngine.langPath) as TextAsset;
		
		Dictionary<string, string> nameList = new Dictionary<string, string>();
		
		XmlDocument actXml = Utility.CreateXmlDocument(textAsset);
		
		XmlNode node = actXml.SelectSingleNode("names");
		
		foreach(XmlNode scene in node)
		{
			if(scene.Attributes["id"].Value == sceneName)
			{
				foreach(XmlNode name in scene)
				{
					// A repeated id is logged first; Dictionary.Add on the next line then throws
					// ArgumentException for it, so the log names the id that failed and NamesList
					// keeps its old value.
					if(nameList.ContainsKey(name.Attributes["id"].Value))
					{
						Debug.Log (name.Attributes["id"].Value);
					}
					// Both id and name are required on each child; a missing one makes .Value
					// throw NullReferenceException.
					nameList.Add(name.Attributes["id"].Value, name.Attributes["name"].Value);
				}
			}
		}
		
		TranslationManager.NamesList = nameList;
	}
	
	/// <summary>
	/// Same as LoadNamesXml with the scene id fixed to INTERFACE, storing the result in
	/// TranslationManager.InterfaceList; the same duplicate-id and required-attribute rules apply.
	/// </summary>
	public void LoadInterfaceNamesXml()
	{
		string xmlName = "INTERFACE";
		
		string resourcePath = "Data/Name/";
		
		TextAsset textAsset = Resources.Load(resourcePath + "NAMES" + HOEngine.langPath) as TextAsset;
		
		Dictionary<string, string> nameList = new Dictionary<string, string>();
		
		XmlDocument actXml = Utility.CreateXmlDocument(textAsset);
		
		XmlNode node = actXml.SelectSingleNode("names");
		
		foreach(XmlNode scene in node)
		{
			if(scene.Attributes["id"].Value == xmlName)
			{
				foreach(XmlNode name in scene)
				{
					if(nameList.ContainsKey(name.Attributes["id"].Value))
					{
						Debug.Log (name.Attributes["id"].Value);
					}
					nameList.Add(name.Attributes["id"].Value, name.Attributes["name"].Value);
				}
			}
		}
		
		// Reached only if the loop finishes without an exception, so a failed load leaves the
		// previous InterfaceList in place.
		TranslationManager.InterfaceList = nameList;
	}
}
