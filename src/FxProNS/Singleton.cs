/*
 * Lazy singleton: the first read of Instance builds a T with its parameterless constructor, and
 * later reads return that same static object.
 */
namespace FxProNS
{
    public abstract class Singleton<T>
            where T : class, new()
    {
        static T instance;

        /// <summary>
        /// Casting to object makes == compare references, ignoring any operator overload on U.
        /// </summary>
        static bool Compare<U>(U x, U y) where U : class
        {
            return x == (object)y;
        }

        public static T Instance
        {
            get
            {
                if (Compare(instance,null))
                {
                    instance = new T();
                }
                return instance;
            }
        }

        protected Singleton() { }
    }
}
