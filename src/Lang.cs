/*
 * Loads one language's strings from an XML TextAsset in Resources: each child of the root element
 * named after the language adds its name attribute and inner text to a table that getString reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class Lang {
	
	private Hashtable Strings;
	
	public Lang(string pathInResources, string language) {
		setLanguage(pathInResources, language);
	}
	
	public void setLanguage(string pathInResources, string language) {
		
		// Resources.Load returns null when nothing is at the path, and reading file.text then
		// throws.
		TextAsset file = (TextAsset)Resources.Load(pathInResources, typeof(TextAsset));
		
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(file.text);
		
		// The table is replaced before the language is looked up, so an unknown language leaves it
		// empty and every getString returns the fallback.
		Strings = new Hashtable();
		XmlElement documentElement = doc.DocumentElement;
		XmlElement languageElement = documentElement[System.Convert.ToString(language)];
		
		if(languageElement != null)
		{
			IEnumerator elemEnum = languageElement.GetEnumerator();
			while(elemEnum.MoveNext())
			{
				// Comment and text nodes between items are skipped.
				XmlElement xmlItem = elemEnum.Current as XmlElement;
				if (xmlItem == null) continue;
				// Hashtable.Add throws if a name repeats within one language.
				Strings.Add(xmlItem.GetAttribute("name"), xmlItem.InnerText);
			}
		}
		else
		{		
			Debug.LogError("The specified language does not exist: " + language);
		}
	}
	
	public string getString(string pElementTag) {
		if (!(Strings.ContainsKey(pElementTag))) {
			return "Unknown String";
		}
		
		return (string)Strings[pElementTag];
	}
}
