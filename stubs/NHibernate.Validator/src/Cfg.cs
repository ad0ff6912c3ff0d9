// Stand-in for NHibernate.Validator (not served): configuration, fluent (loquacious) rule definitions and the NHibernate integration.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using NHibernate.Validator.Event;

namespace NHibernate.Validator.Cfg
{
    public static class Environment
    {
        public static ISharedEngineProvider SharedEngineProvider { get; set; }
    }

    public static class ValidatorInitializer
    {
        /// <summary>Adds the validating pre-insert and pre-update listeners after those already set.</summary>
        public static void Initialize(NHibernate.Cfg.Configuration configuration, ValidatorEngine engine)
        {
            if (!engine.AutoRegisterListeners)
                return;
            var listener = new ValidatePreInsertEventListener(engine);
            var listeners = configuration.EventListeners;
            listeners.PreInsertEventListeners = listeners.PreInsertEventListeners.Where(x => !(x is ValidatePreInsertEventListener))
                .Concat(new NHibernate.Event.IPreInsertEventListener[] { listener }).ToArray();
            listeners.PreUpdateEventListeners = listeners.PreUpdateEventListeners.Where(x => !(x is ValidatePreInsertEventListener))
                .Concat(new NHibernate.Event.IPreUpdateEventListener[] { listener }).ToArray();
        }
    }
}

namespace NHibernate.Validator.Cfg.Loquacious
{
    public interface IValidationDefinition
    {
        IEnumerable<PropertyRule> PropertyRules { get; }
        IEnumerable<InstanceRule> InstanceRules { get; }
    }

    /// <summary>The constraints defined for one property.</summary>
    public class PropertyRule
    {
        public PropertyRule(string propertyName, Func<object, object> getter)
        {
            PropertyName = propertyName;
            Getter = getter;
        }

        public string PropertyName { get; private set; }
        public Func<object, object> Getter { get; private set; }
        public List<ConstraintAttribute> Constraints { get; } = new List<ConstraintAttribute>();
    }

    /// <summary>A rule over the whole entity.</summary>
    public class InstanceRule : IRuleArgs
    {
        private readonly Func<object, IConstraintValidatorContext, bool> check;

        public InstanceRule(Func<object, IConstraintValidatorContext, bool> check)
        {
            this.check = check;
        }

        public string Message { get; set; }

        public bool IsValid(object entity, IConstraintValidatorContext context)
        {
            return check(entity, context);
        }
    }

    public class ValidationDef<T> : IValidationDefinition where T : class
    {
        private readonly List<PropertyRule> propertyRules = new List<PropertyRule>();
        private readonly List<InstanceRule> instanceRules = new List<InstanceRule>();

        IEnumerable<PropertyRule> IValidationDefinition.PropertyRules { get { return propertyRules; } }
        IEnumerable<InstanceRule> IValidationDefinition.InstanceRules { get { return instanceRules; } }

        public PropertyConstraints Define<TProperty>(Expression<Func<T, TProperty>> property)
        {
            var member = property.Body as MemberExpression;
            if (member == null)
                throw new ArgumentException("A property expression is expected.", "property");
            var compiled = property.Compile();
            var rule = new PropertyRule(member.Member.Name, x => compiled((T)x));
            propertyRules.Add(rule);
            return new PropertyConstraints(rule);
        }

        public InstanceConstraints<T> ValidateInstance
        {
            get { return new InstanceConstraints<T>(instanceRules); }
        }
    }

    public class InstanceConstraints<T>
    {
        private readonly List<InstanceRule> rules;

        public InstanceConstraints(List<InstanceRule> rules)
        {
            this.rules = rules;
        }

        public IRuleArgsOptions By(Func<T, IConstraintValidatorContext, bool> isValid)
        {
            var rule = new InstanceRule((x, c) => isValid((T)x, c)) { Message = "invalid" };
            rules.Add(rule);
            return new RuleArgsOptions(rule, null);
        }
    }

    public interface IRuleArgsOptions
    {
        IChainableConstraint WithMessage(string message);
    }

    public interface IChainableConstraint
    {
        PropertyConstraints And { get; }
    }

    public class RuleArgsOptions : IRuleArgsOptions, IChainableConstraint
    {
        private readonly IRuleArgs ruleArgs;
        private readonly PropertyConstraints owner;

        public RuleArgsOptions(IRuleArgs ruleArgs, PropertyConstraints owner)
        {
            this.ruleArgs = ruleArgs;
            this.owner = owner;
        }

        public IChainableConstraint WithMessage(string message)
        {
            ruleArgs.Message = message;
            return this;
        }

        public PropertyConstraints And { get { return owner; } }
    }

    /// <summary>Adds constraints to one property.</summary>
    public class PropertyConstraints
    {
        private readonly PropertyRule rule;

        public PropertyConstraints(PropertyRule rule)
        {
            this.rule = rule;
        }

        private RuleArgsOptions Add(ConstraintAttribute constraint)
        {
            rule.Constraints.Add(constraint);
            return new RuleArgsOptions(constraint, this);
        }

        public IRuleArgsOptions NotNullable() { return Add(new NotNullAttribute()); }
        public IRuleArgsOptions NotEmpty() { return Add(new NotEmptyAttribute()); }
        public IRuleArgsOptions NotNullableAndNotEmpty() { return Add(new NotNullNotEmptyAttribute()); }
        public IRuleArgsOptions MaxLength(int maxLength) { return Add(new LengthAttribute { Max = maxLength }); }
        public IRuleArgsOptions LengthBetween(int minLength, int maxLength) { return Add(new LengthAttribute { Min = minLength, Max = maxLength }); }
        public IRuleArgsOptions IsEmail() { return Add(new EmailAttribute()); }
        public IRuleArgsOptions MatchWith(string regex) { return Add(new PatternAttribute { Regex = regex }); }
        public IRuleArgsOptions IncludedBetween(long min, long max) { return Add(new RangeAttribute { Min = min, Max = max }); }
        public IRuleArgsOptions GreaterThanOrEqualTo(long min) { return Add(new MinAttribute { Value = min }); }
        public IRuleArgsOptions LessThanOrEqualTo(long max) { return Add(new MaxAttribute { Value = max }); }
        public IRuleArgsOptions Satisfy(Func<object, bool> isValid) { return Add(new AssertAttribute(isValid)); }
    }

    /// <summary>Collects the rule definitions for each entity class.</summary>
    public class FluentConfiguration
    {
        internal readonly Dictionary<System.Type, IValidationDefinition> Definitions = new Dictionary<System.Type, IValidationDefinition>();

        public ValidatorMode DefaultMode { get; private set; } = ValidatorMode.UseAttribute;
        public bool ApplyToDDL { get; private set; } = true;
        public bool AutoRegisterListeners { get; private set; }

        public FluentConfiguration SetDefaultValidatorMode(ValidatorMode mode)
        {
            DefaultMode = mode;
            return this;
        }

        public FluentConfiguration Register<TDef, TEntity>() where TDef : ValidationDef<TEntity>, new() where TEntity : class
        {
            Definitions[typeof(TEntity)] = new TDef();
            return this;
        }

        public FluentConfiguration IntegrateWithNHibernate { get { return this; } }

        public FluentConfiguration AvoidingDDLConstraints()
        {
            ApplyToDDL = false;
            return this;
        }

        public FluentConfiguration RegisteringListeners()
        {
            AutoRegisterListeners = true;
            return this;
        }
    }
}
