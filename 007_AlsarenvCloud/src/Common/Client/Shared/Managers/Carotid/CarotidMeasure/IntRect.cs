/*
 * Integer rectangle stored as its four edges. The constructor takes left, top, width and height
 * and derives right and bottom, so Width and Height are computed back from the edges. Example:
 * (150,100,600,400) gives right 750 and bottom 500. Changing Left alone changes Width.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure
{
  /// <summary>
  /// 与系统库里的Rect区分，仅限于绘制区域使用，使用系统库的Rect容易产生问题
  /// </summary>
  [Serializable]
  public struct IntRect
  {
    private int _left;
    private int _top;
    private int _right;
    private int _bottom;

    public int Left
    {
      get => _left;
      set => _left = value;
    }
    public int Right
    {
      get => _right;
      set => _right = value;
    }
    public int Top
    {
      get => _top;
      set => _top = value;
    }
    public int Bottom
    {
      get => _bottom;
      set => _bottom = value;
    }
    public int X => _left;
    public int Y => _top;
    public int Width => _right - _left;
    public int Height => _bottom - _top;

    public IntRect(int left, int top, int width, int height)
    {
      _left = left;
      _top = top;
      _right = left + width;
      _bottom = top + height;
    }
  }
}
