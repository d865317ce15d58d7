// Stand-in for ParadoxNotion's OperationMethod and OperationTools: the arithmetic that the graph
// tasks choose, and the strings that show it in their labels.
using System.Numerics;

namespace ParadoxNotion
{
    public enum OperationMethod
    {
        Set,
        Add,
        Subtract,
        Multiply,
        Divide,
    }

    public static class OperationTools
    {
        /// <summary>
        /// a_left op a_right; Set gives a_right.
        /// </summary>
        public static float Operate(float a_left, float a_right, OperationMethod a_operation)
        {
            return Operate<float>(a_left, a_right, a_operation);
        }

        /// <summary>
        /// As the float form, with integer division.
        /// </summary>
        public static int Operate(int a_left, int a_right, OperationMethod a_operation)
        {
            return Operate<int>(a_left, a_right, a_operation);
        }

        private static T Operate<T>(T a_left, T a_right, OperationMethod a_operation) where T : INumber<T>
        {
            switch (a_operation)
            {
                case OperationMethod.Add:
                    return a_left + a_right;
                case OperationMethod.Subtract:
                    return a_left - a_right;
                case OperationMethod.Multiply:
                    return a_left * a_right;
                case OperationMethod.Divide:
                    return a_left / a_right;
                default:
                    return a_right;
            }
        }

        /// <summary>
        /// The operator between two operands, as in "4 - 1".
        /// </summary>
        public static string GetOperationString(OperationMethod a_operation)
        {
            switch (a_operation)
            {
                case OperationMethod.Add:
                    return " + ";
                case OperationMethod.Subtract:
                    return " - ";
                case OperationMethod.Multiply:
                    return " * ";
                case OperationMethod.Divide:
                    return " / ";
                default:
                    return " = ";
            }
        }

        /// <summary>
        /// The assignment to a target, as in "Gold += 4".
        /// </summary>
        public static string GetOperationEqualsString(OperationMethod a_operation)
        {
            return a_operation == OperationMethod.Set ? " = " : " " + GetOperationString(a_operation).Trim() + "= ";
        }
    }
}
