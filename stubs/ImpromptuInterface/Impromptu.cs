// Stand-in for ImpromptuInterface's Impromptu.ActLike: an interface proxy whose calls go to the target's dynamic members (through Dynamitey).
using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dynamitey;

namespace ImpromptuInterface
{
    public static class Impromptu
    {
        /// <summary>
        /// Returns the target seen as interface T: every call on T invokes the member of the same name on the target.
        /// </summary>
        public static T ActLike<T>(object originalDynamic) where T : class
        {
            return (T)new ActLikeProxy(typeof(T), originalDynamic).GetTransparentProxy();
        }

        private class ActLikeProxy : RealProxy
        {
            private readonly object _target;

            public ActLikeProxy(Type interfaceType, object target) : base(interfaceType)
            {
                _target = target;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                try
                {
                    object result = null;
                    if (((MethodInfo)call.MethodBase).ReturnType == typeof(void))
                        Dynamic.InvokeMemberAction(_target, call.MethodName, call.InArgs);
                    else
                        result = Dynamic.InvokeMember(_target, call.MethodName, call.InArgs);
                    return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
                }
                catch (Exception e)
                {
                    return new ReturnMessage(e, call);
                }
            }
        }
    }
}
