// Stand-in for I2 Localization (I2.Loc): the Localize component, which writes its term's text
// (with the {[NAME]} parameters of the LocalizationParamsManagers beside it) into the text
// component on its object, and LocalizationParamsManager, which holds those parameters.
using System;
using System.Reflection;
using TMPro;
using UnityEngine;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        [SerializeField] string term = "";

        /// <summary>The term shown; setting it localizes at once, as SetTerm does.</summary>
        public string Term
        {
            get { return term; }
            set { SetTerm(value); }
        }

        void OnEnable()
        {
            LocalizationManager.OnLocalizeEvent += LanguageChanged;
            OnLocalize();
        }

        void OnDisable()
        {
            LocalizationManager.OnLocalizeEvent -= LanguageChanged;
        }

        void LanguageChanged()
        {
            if (!this)
            {
                LocalizationManager.OnLocalizeEvent -= LanguageChanged;
                return;
            }
            OnLocalize(true);
        }

        /// <summary>Sets the term and shows its text at once, whether or not the object is active.</summary>
        public void SetTerm(string primary)
        {
            term = primary ?? "";
            OnLocalize(true);
        }

        /// <summary>
        /// Writes the term's text, its {[NAME]} parameters filled in from this object's
        /// LocalizationParamsManagers, into the target: the TMP text on this object, else any
        /// other component of it with a writable string "text" property. No term: nothing changes.
        /// </summary>
        public void OnLocalize(bool force = false)
        {
            if (!this || string.IsNullOrEmpty(term)) return;
            string translation = LocalizationManager.GetTranslation(term, true, 0, true, true, gameObject);
            var tmp = GetComponent<TMP_Text>();
            if (tmp != null)
            {
                tmp.text = translation;
                return;
            }
            foreach (Component c in GetComponents<Component>())
            {
                if (c == this || c is Transform) continue;
                PropertyInfo p = c.GetType().GetProperty("text", BindingFlags.Instance | BindingFlags.Public, null, typeof(string), Type.EmptyTypes, null);
                if (p != null && p.CanWrite)
                {
                    p.SetValue(c, translation);
                    return;
                }
            }
        }
    }

    public class LocalizationParamsManager : MonoBehaviour
    {
        // Replaced whole on every change, never edited in place, so copies made by Instantiate
        // do not share their values.
        [SerializeField] string[] parameterNames = new string[0];
        [SerializeField] string[] parameterValues = new string[0];

        /// <summary>
        /// Sets the value that replaces {[name]}; with localize, the Localize on this object shows
        /// its text again at once.
        /// </summary>
        public void SetParameterValue(string name, string value, bool localize = true)
        {
            int index = Array.IndexOf(parameterNames, name);
            string[] names = (string[])parameterNames.Clone();
            string[] values = (string[])parameterValues.Clone();
            if (index < 0)
            {
                Array.Resize(ref names, names.Length + 1);
                Array.Resize(ref values, values.Length + 1);
                index = names.Length - 1;
                names[index] = name;
            }
            values[index] = value;
            parameterNames = names;
            parameterValues = values;
            if (localize)
            {
                var localizer = GetComponent<Localize>();
                if (localizer != null) localizer.OnLocalize(true);
            }
        }

        /// <summary>The text with every {[NAME]} this manager holds replaced by its value.</summary>
        internal string ApplyTo(string text)
        {
            for (int i = 0; i < parameterNames.Length && i < parameterValues.Length; i++)
            {
                if (string.IsNullOrEmpty(parameterNames[i])) continue;
                text = text.Replace("{[" + parameterNames[i] + "]}", parameterValues[i] ?? "");
            }
            return text;
        }
    }
}
