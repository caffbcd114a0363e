/// <summary>
/// Plain holder for one store product's ID, title, description and two price texts.
/// </summary>
public class ProductTemplate
{
    public string id;
    public string title;
    public string description;
    public string price;
    public string localizedPrice;
}
