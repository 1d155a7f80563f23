/*
 * Holds one playing card as two strings, a value and a suit symbol; the constructor sets both and
 * the get and set methods read or replace them.
 */
namespace Bataille_Corse
{
    class Carte
    {
        public string _color;
        public string _value;
        public void setcolor(string color)
        {
            this._color = color;
        }
        public void setvalue(string value)
        {
            this._value = value;
        }
        public string getcolor()
        {
            return this._color;
        }
        public string getvalue()
        {
            return this._value;
        }
        public Carte(string value, string color)
        {
            this._value = value;
            this._color = color;
        }

    }
}
