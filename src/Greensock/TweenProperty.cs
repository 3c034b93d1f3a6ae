/*
 * A node of a doubly linked list through _next and _prev, carrying a member, an arithmetic policy
 * and further values.
 */
using System.Reflection;
using Greensock.Core;

namespace Greensock
{
   public class TweenProperty
   {
      public TweenProperty _next;
      public TweenProperty _prev;
      public object t;
      public MemberInfo p;
      public bool f;
      public object s;
      public object c;
      public IPropertyTypePolicy policy;
   }
}
