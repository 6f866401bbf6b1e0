/*
 * Wraps a string value and integer index, set once by the constructor and exposed read-only on a
 * WPF content control.
 */
using System;
using System.Windows.Controls;

namespace hp.BRANEREX.UI.Toolkit.Controls
{
    public class SpinnerItem : ContentControl
    {
        private string _value;
        public string Value
        {
            get { return _value; }
        }

        private int _index;
        public int Index
        {
             get 
			{
			     return _index;
			}
        }

        /// <summary>
        /// Neither argument is checked, so a null value or negative index is stored as given.
        /// </summary>
        public SpinnerItem(string value, int index)
        {
            _value = value;
            _index = index;
        }
    }
}
