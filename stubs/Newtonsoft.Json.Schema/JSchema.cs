// Stand-in for Json.NET Schema's JSchema, generator and validation extension; the work is done by NJsonSchema.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using NJsonSchemaType = NJsonSchema.JsonSchema;

namespace Newtonsoft.Json.Schema
{
    public class JSchema
    {
        internal JSchema(NJsonSchemaType schema)
        {
            Schema = schema;
        }

        internal NJsonSchemaType Schema { get; }

        public override string ToString() => Schema.ToJson();
    }

    public static class SchemaExtensions
    {
        /// <summary>
        /// Validates the token against the schema; errorMessages holds one text per violation.
        /// </summary>
        public static bool IsValid(this JToken source, JSchema schema, out IList<string> errorMessages)
        {
            errorMessages = schema.Schema.Validate(source).Select(error => $"{error.Kind} at {error.Path}").ToList();
            return errorMessages.Count == 0;
        }
    }
}

namespace Newtonsoft.Json.Schema.Generation
{
    public class JSchemaGenerator
    {
        /// <summary>
        /// Builds the schema of a type; [Required] members are required and
        /// [EnumDataType] string members may hold only the names of that enum.
        /// </summary>
        public JSchema Generate(Type type)
        {
            var schema = NJsonSchemaType.FromType(type);
            foreach (var property in type.GetProperties())
            {
                var enumType = property.GetCustomAttribute<EnumDataTypeAttribute>()?.EnumType;
                if (enumType != null && schema.Properties.TryGetValue(property.Name, out var propertySchema))
                {
                    foreach (var name in Enum.GetNames(enumType))
                    {
                        propertySchema.Enumeration.Add(name);
                    }
                }
            }
            return new JSchema(schema);
        }
    }
}
