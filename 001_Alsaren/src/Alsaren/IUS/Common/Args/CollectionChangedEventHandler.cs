/*
 * Delegate signature for events that carry CollectionChangedArgs of one item type.
 */
namespace Alsaren.IUS.Common.Args
{
    public delegate void CollectionChangedEventHandler<T>(object sender, CollectionChangedArgs<T> e);
}
