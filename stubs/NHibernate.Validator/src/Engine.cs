// Stand-in for NHibernate.Validator (not served): engine, class validator, invalid values, written from BraneTor's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Proxy;
using NHibernate.Validator.Cfg.Loquacious;

namespace NHibernate.Validator.Engine
{
    public enum ValidatorMode
    {
        UseAttribute,
        UseExternal,
        OverrideAttributeWithExternal,
        OverrideExternalWithAttribute
    }

    /// <summary>Context handed to a validator; an instance rule may add its own invalid values.</summary>
    public interface IConstraintValidatorContext
    {
        void DisableDefaultError();
        void AddInvalid(string message);
        void AddInvalid(string message, string property);
    }

    public interface IValidator
    {
        bool IsValid(object value, IConstraintValidatorContext constraintValidatorContext);
    }

    public interface IValidatorInstanceProvider
    {
        IValidator Validator { get; }
    }

    public interface IRuleArgs
    {
        string Message { get; set; }
    }

    public interface ISharedEngineProvider
    {
        ValidatorEngine GetEngine();
    }

    public interface IClassValidator
    {
        IEnumerable<Attribute> GetMemberConstraints(string propertyName);
        InvalidValue[] GetInvalidValues(object entity);
    }

    public class InvalidValue
    {
        public InvalidValue(string message, System.Type entityType, string propertyName, object value, object entity)
        {
            Message = message;
            EntityType = entityType;
            PropertyName = propertyName;
            Value = value;
            Entity = entity;
            RootEntity = entity;
        }

        public string Message { get; private set; }
        public System.Type EntityType { get; private set; }
        public string PropertyName { get; private set; }
        public object Value { get; private set; }
        public object Entity { get; private set; }
        public object RootEntity { get; private set; }

        public override string ToString()
        {
            return PropertyName == null ? Message : PropertyName + ": " + Message;
        }
    }

    public class InvalidStateException : HibernateException
    {
        private readonly InvalidValue[] invalidValues;

        public InvalidStateException(InvalidValue[] invalidValues, string entityName)
            : base("validation failed for: " + entityName + System.Environment.NewLine + string.Join(System.Environment.NewLine, invalidValues.Select(x => x.ToString())))
        {
            this.invalidValues = invalidValues;
        }

        public InvalidValue[] GetInvalidValues()
        {
            return invalidValues;
        }
    }

    /// <summary>Validates an entity against the rule definitions registered for its class.</summary>
    public class ClassValidator : IClassValidator
    {
        private readonly System.Type entityType;
        private readonly IValidationDefinition definition;

        public ClassValidator(System.Type entityType, IValidationDefinition definition)
        {
            this.entityType = entityType;
            this.definition = definition;
        }

        public IEnumerable<Attribute> GetMemberConstraints(string propertyName)
        {
            return definition.PropertyRules.Where(x => x.PropertyName == propertyName).SelectMany(x => x.Constraints).Cast<Attribute>().ToList();
        }

        public InvalidValue[] GetInvalidValues(object entity)
        {
            var result = new List<InvalidValue>();
            foreach (var rule in definition.PropertyRules)
            {
                object value = rule.Getter(entity);
                foreach (var constraint in rule.Constraints)
                {
                    // Property constraints get a null context here, unlike NHibernate.Validator,
                    // which hands each validator a context of its own. A constraint that calls the
                    // context would throw in this stub.
                    if (!constraint.IsValid(value, null))
                        result.Add(new InvalidValue(constraint.Message, entityType, rule.PropertyName, value, entity));
                }
            }
            foreach (var instanceRule in definition.InstanceRules)
            {
                var context = new ConstraintValidatorContext(entityType, entity);
                if (!instanceRule.IsValid(entity, context))
                {
                    if (!context.DefaultErrorDisabled)
                        result.Add(new InvalidValue(instanceRule.Message, entityType, null, entity, entity));
                    result.AddRange(context.Added);
                }
            }
            return result.ToArray();
        }

        private class ConstraintValidatorContext : IConstraintValidatorContext
        {
            private readonly System.Type entityType;
            private readonly object entity;

            public ConstraintValidatorContext(System.Type entityType, object entity)
            {
                this.entityType = entityType;
                this.entity = entity;
            }

            public bool DefaultErrorDisabled { get; private set; }
            public List<InvalidValue> Added { get; } = new List<InvalidValue>();

            public void DisableDefaultError()
            {
                DefaultErrorDisabled = true;
            }

            public void AddInvalid(string message)
            {
                AddInvalid(message, null);
            }

            public void AddInvalid(string message, string property)
            {
                Added.Add(new InvalidValue(message, entityType, property, entity, entity));
            }
        }
    }

    /// <summary>Holds the class validators built from a fluent configuration.</summary>
    public class ValidatorEngine
    {
        private readonly Dictionary<System.Type, ClassValidator> validators = new Dictionary<System.Type, ClassValidator>();

        public ValidatorMode DefaultMode { get; private set; }
        public bool ApplyToDDL { get; private set; }
        public bool AutoRegisterListeners { get; private set; } = true;

        public void Configure(FluentConfiguration configuration)
        {
            lock (validators)
            {
                validators.Clear();
                foreach (var pair in configuration.Definitions)
                    validators[pair.Key] = new ClassValidator(pair.Key, pair.Value);
            }
            DefaultMode = configuration.DefaultMode;
            ApplyToDDL = configuration.ApplyToDDL;
            AutoRegisterListeners = configuration.AutoRegisterListeners;
        }

        public IClassValidator GetValidator<T>()
        {
            return GetClassValidator(typeof(T));
        }

        public IClassValidator GetClassValidator(System.Type entityType)
        {
            lock (validators)
            {
                for (var type = entityType; type != null; type = type.BaseType)
                {
                    ClassValidator validator;
                    if (validators.TryGetValue(type, out validator))
                        return validator;
                }
            }
            return null;
        }

        public InvalidValue[] Validate(object entity)
        {
            if (entity == null)
                return new InvalidValue[0];
            if (entity is INHibernateProxy proxy)
            {
                if (proxy.HibernateLazyInitializer.IsUninitialized)
                    return new InvalidValue[0];
                entity = proxy.HibernateLazyInitializer.GetImplementation();
            }
            var validator = GetClassValidator(entity.GetType());
            return validator == null ? new InvalidValue[0] : validator.GetInvalidValues(entity);
        }

        public bool IsValid(object entity)
        {
            return Validate(entity).Length == 0;
        }

        public void AssertValid(object entity)
        {
            var invalid = Validate(entity);
            if (invalid.Length > 0)
                throw new InvalidStateException(invalid, entity.GetType().Name);
        }
    }
}
