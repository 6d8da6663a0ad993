/*
 * A two-value enum: MF is 0 and DF is 1.
 */
namespace Workshop
{
  public enum eParentDF
  {
    MF,
    DF,
  }
}
