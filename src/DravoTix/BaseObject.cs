using System;
using System.Collections.Generic;

namespace DravoTix
{
    /// <summary>
    /// Classe permettant de contenir une liste de propriété : cle / valeur
    /// Elle permet aussi de notifier les classes ou son event sont attachés afin de mettre à jour l'affiche seulement de la ou des propriétés
    /// modifiées.
    /// </summary>
    [Serializable]
    public abstract class BaseObject : PropertyNotifier
    {

        public T GetValue<T>(string key)
        {
            var obj = GetValue(key);
            // A missing key, a null value or a value of another type all give default(T). For
            // example, an int stored and read as long gives 0, because a boxed int is not a long.
            return obj is T ? (T)obj : default(T);
        }

        private object GetValue(string key)
        {
            if (String.IsNullOrEmpty(key))
                return null;
            if (!this.m_values.ContainsKey(key))
                return null;
            return this.m_values[key];
        }

        /// <summary>
        /// Keys compare case-insensitively, so "Name" and "name" share one entry. A null key
        /// throws. Storing an identical value still raises PropertyChanged with the key as passed.
        /// </summary>
        public void SetValue(string key, object value)
        {
            if (!this.m_values.ContainsKey(key))
                this.m_values.Add(key, value);
            else
                this.m_values[key] = value;
            OnPropertyChanged(key);
        }
        private IDictionary<string, object> m_values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
    }
}
