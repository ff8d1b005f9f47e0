namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// 数据传输基本单元接口，TransferElement实现该接口
    /// </summary>
    public interface IElement
    {
        /// <summary>
        /// 获取数据传输类型
        /// </summary>
        TransferType TransferType { get; }

        /// <summary>
        /// 获取基本单元二进制传输流
        /// </summary>
        /// <returns></returns>
        Alsaren.IUS.Common.IO.IBuffer GetBuffer();
    }
}
