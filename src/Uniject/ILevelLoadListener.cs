/*
 * Registers an Action callback with a level-load listener.
 */
using System;

namespace Uniject {
  public interface ILevelLoadListener {
  	void registerListener(Action action);
  }
}
