namespace NCOM_CONFIG
{
    /// <summary>
    /// A combo box entry: the text shown and the device code behind it.
    /// </summary>
    public class MyItem
    {
        private string text;
        public int value;

        public MyItem(string text, int value)
        {
            this.text = text;
            this.value = value;
        }

        public override string ToString()
        {
            return text;
        }
    }
}
