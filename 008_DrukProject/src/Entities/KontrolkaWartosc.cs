/*
 * Serializable value holder that pairs a typed Wartosc with an Error flag and Message text.
 */
using System;

namespace DrukProject.Entities {
  [Serializable]
  public struct KontrolkaWartosc<T>
  {
    public T Wartosc;
    public bool Error;
    public string Message;
  }
}
