// Stand-in for a Talraro coffee machine: its factory values and products, per model line (the serial number names the
// model, the model its line). Recipes sit at 10000 + 100 * slot, the MyCoffee slots at 20000 + 100 * (slot - 1) (their
// items three further on), the temporary recipe at 30000 (its product, then the items at the recipes' offsets).
// Lookups read 0 (strength: medium, aroma profile: 1), amounts the product's in ml (times ten on the 900 lines);
// settings, features (60) and the filter switch read the line's values; every other id reads 0, the process state 8.
using System;
using System.Collections.Generic;
using System.Linq;

namespace CoffeeMachineSimulator
{
    public partial class SimulatedCoffeeMachine
    {
        // Amounts of each kind of product in ml: coffee, water, milk, frothy milk.
        private static readonly Dictionary<char, int[]> Kinds = new Dictionary<char, int[]>
        {
            ['E'] = new[] { 40, 0, 0, 0 },      // espresso
            ['K'] = new[] { 120, 0, 0, 0 },     // coffee
            ['R'] = new[] { 120, 0, 0, 0 },     // crème
            ['L'] = new[] { 150, 0, 0, 0 },     // lungo
            ['A'] = new[] { 40, 110, 0, 0 },    // caffè americano
            ['P'] = new[] { 60, 0, 0, 100 },    // cappuccino
            ['T'] = new[] { 80, 0, 100, 0 },    // caffè latte
            ['M'] = new[] { 40, 0, 40, 180 },   // latte macchiato
            ['N'] = new[] { 0, 0, 100, 100 },   // milk
            ['H'] = new[] { 0, 0, 200, 0 },     // hot milk
            ['G'] = new[] { 0, 0, 200, 0 },     // warm milk
            ['F'] = new[] { 0, 0, 0, 150 },     // frothy milk
            ['W'] = new[] { 0, 200, 0, 0 },     // hot water
            ['e'] = new[] { 40, 0, 0, 0 },      // chilled espresso
            ['l'] = new[] { 120, 0, 0, 0 },     // chilled lungo
            ['a'] = new[] { 40, 120, 0, 0 }     // chilled americano
        };

        private static readonly int[] Offsets600 = { 5, 6, 0, 8 };
        private static readonly int[] Offsets700 = { 5, 6, 7, 8 };
        private static readonly int[] Offsets900 = { 9, 10, 11, 12 };
        private const string Products900 = "E0.0.200+ K1.1.201+ A2.2.202 P3.3.203+ T4.4.204+ M5.5.205+ H6.6.206+ W7.7.207";
        private const string Counters900 = "mycoffee=208 one=211 two=212 total=213 app=221 rinse=216";
        private const string Settings600 = "101=1 102=3 103=1 104=2 105=1 106=3";

        // Products: kind, slot.job product parameter.counter, "+" when the two-cups item (or the number of cups) counts.
        private static readonly Dictionary<string, Line> Lines = new Dictionary<string, Line>
        {
            ["6xx"] = new Line(Offsets600, 1, "E0.0.200+ K1.1.201+ A3.2.203 P4.3.204 F6.4.206 W7.5.207", 20, "mycoffee=208", Settings600),
            ["7xx"] = new Line(Offsets700, 1, "E0.0.200+ R1.1.201+ L2.2.202+ A3.3.203 P4.4.204 M5.5.205 N6.6.206 W7.7.207", 20, "mycoffee=208", Settings600),
            ["79x"] = new Line(Offsets700, 1, "E0.0.200+ K1.1.201+ A2.2.203 P3.3.204 M5.5.205 N6.6.206 W7.7.207", 20, "mycoffee=208", Settings600),
            ["96x"] = new Line(Offsets900, 10, Products900, 8, Counters900, "60=1 101=1 102=1 103=1 104=1 105=1 106=7 107=1 109=2 110=1 111=7"),
            ["92x"] = new Line(Offsets900, 10, Products900, 20, Counters900, "101=1 102=1 104=1 109=2 110=1 111=7"),
            ["1030"] = new Line(Offsets900, 1, "E0.0.200+ K1.1.201+ A2.2.202 P3.3.203+ T4.4.204+ M5.5.205+ W6.6.209 G7.7.206+ H8.8.207+ F9.9.208+", 10,
                "one=213 two=214 total=215 app=223 jug=224 rinse=218", "101=1 102=1 103=1 105=1 109=2 110=1 111=7 113=3 114=3 115=3 116=2"),
            ["1040"] = new Line(Offsets900, 1, "E0.0.200+ K1.1.201+ A2.2.202 P3.3.203+ T4.4.204+ M5.5.205+ W6.6.209 G7.7.206+ F9.8.208+", 10,
                "one=213 two=214 total=215 app=223 jug=224 rinse=218", "101=1 102=1 103=1 105=1 109=2 110=1 111=7 113=4 114=3 115=3 116=4 117=2 118=1"),
            ["8000"] = new Line(Offsets700, 1, "E0.0.200+ K1.1.201+ A2.2.202 P3.3.203+ T4.4.204+ M5.5.205+ N6.6.206+ W7.7.207 e8.8.0+ l9.9.0+ a10.10.0", 20,
                "mycoffee=208 total=213 app=221 rinse=216", "101=1 103=1 104=2 105=1 642=1")
        };

        private readonly Line _line;
        private readonly int _strength;

        private static string LineOf(string model)
        {
            string number = new string(model.Where(char.IsDigit).ToArray());
            if (number.Length == 4)
                return number.StartsWith("8") ? "8000" : number;
            if (number.Length != 3)
                return null;
            if (number.StartsWith("79"))
                return "79x";
            if (number[0] == '6' || number[0] == '7')
                return number[0] + "xx";
            return number.StartsWith("92") || number.StartsWith("93") ? "92x" : "96x";
        }

        /// <summary>The value of an id: as written, else its factory value.</summary>
        private int Number(short id)
        {
            return _state.Numbers.TryGetValue(id, out int value) ? value : FactoryNumber(id);
        }

        private int FactoryNumber(short id)
        {
            if (id == ProcessStateId)
                return Ready;
            if (_line == null)
                return 0;
            if (id < 10000 || id >= 30000)
                return _line.Settings.TryGetValue(id, out int setting) ? setting : 0;

            bool myCoffee = id >= 20000;
            int offset = id % 100 - (myCoffee ? 3 : 0);
            Product product = _line.Products.FirstOrDefault(p => p.Slot == (id - 10000) / 100);
            if (!myCoffee && product == null)
                return 0;
            if (offset == 1)
                return _strength;
            if (offset == 2)
                return 1;
            // a MyCoffee slot is empty: disabled, no name, no amounts
            int item = Array.IndexOf(_line.Offsets, offset);
            return myCoffee || offset <= 0 || item < 0 ? 0 : Kinds[product.Kind][item] * _line.Scale;
        }

        private sealed class Product
        {
            public Product(string text)
            {
                string[] parts = text.Substring(1).TrimEnd('+').Split('.');
                Kind = text[0];
                Slot = int.Parse(parts[0]);
                Job = int.Parse(parts[1]);
                Counter = short.Parse(parts[2]);
                Cups = text.EndsWith("+");
            }

            public char Kind { get; }
            public int Slot { get; }
            public int Job { get; }
            public short Counter { get; }
            public bool Cups { get; }
            public bool Milk => Kinds[Kind][2] + Kinds[Kind][3] > 0;
        }

        private sealed class Line
        {
            public Line(int[] offsets, int scale, string products, int firstMyCoffee, string counters, string settings)
            {
                Offsets = offsets;
                Scale = scale;
                Products = products.Split(' ').Select(p => new Product(p)).ToArray();
                FirstMyCoffee = firstMyCoffee;
                Counters = Pairs(counters).ToDictionary(p => p[0], p => short.Parse(p[1]));
                Settings = Pairs(settings).ToDictionary(p => short.Parse(p[0]), p => int.Parse(p[1]));
            }

            /// <summary>Offsets of the coffee, water, milk and frothy milk amounts in a recipe (0: none).</summary>
            public int[] Offsets { get; }
            public int Scale { get; }
            public Product[] Products { get; }
            public int FirstMyCoffee { get; }
            public Dictionary<string, short> Counters { get; }
            public Dictionary<short, int> Settings { get; }

            private static IEnumerable<string[]> Pairs(string text)
            {
                return text.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('='));
            }
        }
    }
}
