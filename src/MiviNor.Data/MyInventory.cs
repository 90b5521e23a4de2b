/*
 * Empty implementation of IMyInventory; MyShop creates a new one each time StartMyInventory runs.
 */
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class MyInventory : IMyInventory
    {
    }
}
