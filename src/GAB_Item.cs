/*
 * Item hit data for GAB.f_Track_Item. Every field, price and quantity included, is a string passed
 * to the sender unchanged, and m_transactionId ties the item to its transaction hit.
 */
using UnityEngine;

public class GAB_Item
{
    public string m_transactionId;
    public string m_name;
    public string m_sku;
    public string m_category;
    public string m_price;
    public string m_quantity;
    public string m_currencyCode;

    public GAB_Item(string _transactionId, string _name, string _sku, string _category, string _price, string _quantity, string _currencyCode)
    {
        m_transactionId = _transactionId;
        m_name = _name;
        m_sku = _sku;
        m_category = _category;
        m_price = _price;
        m_quantity = _quantity;
        m_currencyCode = _currencyCode;
    }
}
