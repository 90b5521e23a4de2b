/*
 * Delegate whose handlers receive only the new bool value, not the previous one.
 */
namespace MiviNor.Client.Infrastructure.Controllers
{
    public delegate void BooleanValueChangedEventHandler(bool newValue);
}
