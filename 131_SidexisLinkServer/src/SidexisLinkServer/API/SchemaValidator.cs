/*
 * Checks incoming JSON commands against schemas that are generated once from the request types.
 * Init must run first: it builds a map from command name to schema and traces each entry.
 * IsValidCommand then picks the schema by the command's CmdClass value and validates the whole
 * object. On failure it returns false with a message that names the command, lists any schema
 * errors and echoes the command.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Schema;
using Newtonsoft.Json.Schema.Generation;
using SidexisLinkServer.API_Types;

namespace SidexisLinkServer.API
{
    public class SchemaValidator
    {
        public void Init()
        {
            var schemaGenerator = new JSchemaGenerator();
            _apiSchema = new Dictionary<string, JSchema>
            {
                { "GetVersion", schemaGenerator.Generate(typeof(GetVersion)) },
                { "GetPatientList", schemaGenerator.Generate(typeof(GetPatientList)) },
                { "GetMediaInfoList", schemaGenerator.Generate(typeof(GetMediaInfoList)) },
                { "Get2DImage", schemaGenerator.Generate(typeof(Get2DImage)) },
                { "OpenMedia", schemaGenerator.Generate(typeof(OpenMedia)) },
            };
            DumpSchema();
        }

        public bool IsValidCommand(dynamic jsonCommand, out string message)
        {
            lock (_lock)
            {
                message = "";
                string cmdClass = jsonCommand.CmdClass;
                JSchema schema;
                // Both a missing CmdClass and a name with no map entry end here; the lookup needs
                // an exact match with a key.
                if (cmdClass == null || !_apiSchema.TryGetValue(cmdClass, out schema))
                {
                    message = string.Format("Unknown command: {0}", cmdClass) + string.Format(", Cmd: {0}", jsonCommand);
                    return false;
                }

                IList<string> errors;
                // The cast requires the dynamic command to be a JObject, since schema validation
                // works on that type.
                var jsonObjectCmd = (JObject)jsonCommand;
                if (!jsonObjectCmd.IsValid(schema, out errors))
                {
                    message = string.Format("Invalid command syntax for {0}: ", cmdClass) +
                              String.Join(",", errors.ToArray()) +
                       string.Format(", Cmd: {0}", jsonCommand);
                    return false;
                }
                return true;
            }
        }

        public void DumpSchema()
        {
            lock (_lock)
            {
                foreach (var item in _apiSchema)
                {
                    Trace.WriteLine(item.ToString());
                }
            }

        }

        /// <summary>
        /// Shared by IsValidCommand and DumpSchema so that validation and tracing of the map never
        /// run at the same time.
        /// </summary>
        private readonly object _lock = new object();
        private Dictionary<string, JSchema> _apiSchema;
    }
}
