/*
 * Loads key/value strings from an XML text asset into a dictionary at init, and uses them to swap
 * Unity assets and GUI style backgrounds for resources named by the selected language. The indexer
 * returns null for an unknown key, and each replace method treats null as "keep the current
 * value", so a missing key leaves the asset unchanged. Found values are used as Resources.Load
 * paths. OnInit also stops the screen from going to sleep.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// Language manager.
/// Stores all language resources in a list, for easy access.
/// </summary>
public class LanguageManager : Base.SingletonBehaviour<LanguageManager> {
    public TextAsset languageResourcesTextAsset;
    private Dictionary<string, string> languageResources;
    /// <summary>
    /// Returns null instead of throwing when the key is absent; before OnInit has run the
    /// dictionary itself is null.
    /// </summary>
    public string this[string key] {
        get {
            if (languageResources.ContainsKey(key)) {
                return languageResources[key];
            }

            return null;
        }
    }

    protected override void OnInit () {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        languageResources = Parse(languageResourcesTextAsset);
    }

    public static Dictionary<string, string> Parse(TextAsset dictionaryXMLData) {
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, LoadXml does not fetch external DTDs or entities.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(dictionaryXMLData.text);
        
        Dictionary<string, string> returnValue = new Dictionary<string, string>();
        // Matches every KeyValuePairs element at any depth, taking the key attribute as key and
        // the inner text as value. A repeated key makes Add throw, and a node with no key
        // attribute throws on .Value.
        XmlNodeList nodes = xmlDoc.SelectNodes(".//KeyValuePairs");
        foreach (XmlNode node in nodes) {
            string translationKey = node.Attributes["key"].Value;
            string translationValue = node.InnerText;
            returnValue.Add(translationKey, translationValue);
        }
        return returnValue;
    }
    #region Public API
    /// <summary>
    /// Replaces variable's property values which are found inside selected language values with language values.
    /// </summary>
    /// <param name="variable">Variable.</param>
    /// <param name="key">Key.</param>
    public static void ReplaceWithSelectedLanguageResourceGeneric<T>(ref T variable, string key) where T : Object {
        string resourceReplacePath = Base.SingletonBehaviour<LanguageManager>.Instance[key];
        // A failed lookup keeps the variable as it is; otherwise it is replaced by the loaded
        // resource cast to T.
        variable = resourceReplacePath == null ? variable : (T) Resources.Load(resourceReplacePath);
    }


    public static void ReplaceGUIStyleImagesWithSelectedLanguageResources(ref GUISkin guiSkin, string styleName, string normalKey, string downKey) {
        string normalResourcePath = Base.SingletonBehaviour<LanguageManager>.Instance[normalKey];
        string downResourcePath = Base.SingletonBehaviour<LanguageManager>.Instance[downKey];
        GUIStyle guiStyle = guiSkin.FindStyle(styleName);
        // Hover reuses the normal image, while the active (pressed) state takes the image from
        // downKey.
        guiStyle.normal.background = normalResourcePath == null ? guiStyle.normal.background : (Texture2D) Resources.Load(normalResourcePath);
        guiStyle.hover.background = normalResourcePath == null ? guiStyle.hover.background : (Texture2D) Resources.Load(normalResourcePath);
        guiStyle.active.background = downResourcePath == null ? guiStyle.active.background : (Texture2D) Resources.Load(downResourcePath);
    }

    /// <summary>
    /// Calls the generic method through reflection with the runtime type of variable. The ref
    /// parameter is written back into the arguments array, so arguments[0] holds the replaced
    /// value; a null variable throws at GetType.
    /// </summary>
    public static object ReplaceWithSelectedLanguageResource(object variable, string key) {
        System.Type variableType = variable.GetType();
        object[] arguments = new object[2] {variable, key};
        typeof(LanguageManager).GetMethod("ReplaceWithSelectedLanguageResourceGeneric").MakeGenericMethod(new[] { variableType }).Invoke(typeof(LanguageManager), arguments);
        return arguments[0];
    }

    public static GUISkin DuplicateGUISkinForLanguage(GUISkin sourceSkin) {
        // Works on an instantiated copy so that replacing style images does not change the source
        // skin.
        return (GUISkin)Instantiate(sourceSkin);
    }
    #endregion
}
