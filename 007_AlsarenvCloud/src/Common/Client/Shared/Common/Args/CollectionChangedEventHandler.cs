/*
 * Generic event delegate that receives a sender and change arguments typed by the collection's
 * item type.
 */
namespace Alsaren.vCloud.Common.Client.Common.Args
{
    public delegate void CollectionChangedEventHandler<T>(object sender, CollectionChangedArgs<T> e);
}
