using System;

namespace JalvaTor.TALVAVEL1_certificate.Forms.abstractForm
{
    /// <summary>
    /// Конкретный тип, которым конструктор форм описывает абстрактную форму (вместе с
    /// GeneralConcreteClassProvider).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConcreteClassAttribute : Attribute
    {
        public ConcreteClassAttribute(Type concreteType)
        {
            ConcreteType = concreteType;
        }

        public Type ConcreteType { get; private set; }
    }
}
