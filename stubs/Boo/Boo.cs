// Stand-in for Boo.Lang: the generator base classes that the compiled UnityScript coroutines derive from.
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
    public abstract class GenericGenerator<T> : IEnumerable<T>
    {
        public abstract IEnumerator<T> GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
    {
        protected int _state;
        protected T _current;
        public T Current { get { return _current; } }
        object IEnumerator.Current { get { return _current; } }
        public abstract bool MoveNext();
        public void Reset() { _state = 0; }
        public void Dispose() { }

        protected bool Yield(int State, T Value)
        {
            _state = State;
            _current = Value;
            return true;
        }

        protected bool YieldDefault(int State)
        {
            return Yield(State, default(T));
        }
    }
}
