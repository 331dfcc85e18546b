namespace TaggerLibCSharp
{
    /// <summary>
    /// An entry of a list box that carries its data and shows a text.
    /// </summary>
    public class SimpleListItem<T>
    {
        private readonly string text;

        public SimpleListItem(T data, string text)
        {
            Data = data;
            this.text = text;
        }

        public T Data { get; }

        public override string ToString() => text;
    }
}
