// Stand-in for a Talraro coffee machine: its commands (HE). 40 prepares the temporary recipe (process 11 for 2.4 s, a
// milk product asks to move the cup to the frother, message 11, from 0.8 s to 1.6 s), then the machine is ready (8) and
// counts it: the product's counter, total, via app, one cup, two cups or jug by the number of cups; the maintenance
// states (600, 610, 620, 640, in percent) rise with use, their flags (+1) set at 100. 41 cancels it (ready at once,
// nothing counted), 42 confirms the machine's request (a flush, message 20: rinsed, counted, ready), 50 sets the
// settings (100-199) back to their factory values, 51 the recipes and MyCoffees (10000-29999).
using System;
using System.Linq;
using System.Threading.Tasks;

namespace CoffeeMachineSimulator
{
    public partial class SimulatedCoffeeMachine
    {
        private const short ProcessStateId = 1;
        private const short MessageStateId = 2;
        private const short TemporaryRecipeId = 30000;
        private const int Ready = 8;
        private const int Preparing = 11;
        private const int MoveToFrother = 11;
        private const int FlushRequested = 20;
        private const int StepTime = 800;

        private int _run;
        private int _runs;

        private void RunCommand(short id)
        {
            switch (id)
            {
                case 40:
                    StartTemporaryRecipe();
                    break;
                case 41:
                    if (_run != 0)
                    {
                        _run = 0;
                        Change(() => SetState(Ready, 0));
                    }
                    break;
                case 42:
                    if (Number(MessageStateId) == FlushRequested)
                        Change(() =>
                        {
                            Count("rinse", 1);
                            SetState(Ready, 0);
                        });
                    break;
                case 50:
                    Change(() => Reset(100, 199));
                    break;
                case 51:
                    Change(() => Reset(10000, 29999));
                    break;
            }
        }

        private void StartTemporaryRecipe()
        {
            if (_line == null || Number(ProcessStateId) != Ready || Number(MessageStateId) != 0)
                return;

            // the product: a job product parameter, or a MyCoffee's (its base recipe's type in its slot)
            int job = Number(TemporaryRecipeId);
            bool myCoffee = job >= _line.FirstMyCoffee;
            int type = myCoffee ? Number((short)(20000 + (job - _line.FirstMyCoffee) * 100 + 3)) : job;
            Product product = Array.Find(_line.Products, p => p.Job == type) ?? Array.Find(_line.Products, p => p.Slot == type);
            short counter = myCoffee && _line.Counters.TryGetValue("mycoffee", out short myCoffees) ? myCoffees : product?.Counter ?? 0;
            if (product == null)
                return;

            int cupsValue = Number((short)(TemporaryRecipeId + 4));
            int cups = !product.Cups || cupsValue == 0 ? 1 : cupsValue == 1 ? 2 : cupsValue;
            int volume = 0;
            for (int item = 0; item < 4; item++)
            {
                if (Kinds[product.Kind][item] > 0 && _line.Offsets[item] > 0)
                    volume += Number((short)(TemporaryRecipeId + _line.Offsets[item])) / _line.Scale;
            }

            int run = _run = ++_runs;
            Change(() => SetState(Preparing, 0));
            _ = Prepare(run, product.Milk ? new[] { MoveToFrother, 0 } : new int[0], () =>
            {
                Count(counter, cups);
                Count("total", cups);
                Count("app", cups);
                Count(cups == 1 ? "one" : cups == 2 ? "two" : "jug", 1);
                Wear(600, volume * cups / 40);
                Wear(610, Kinds[product.Kind][0] > 0 ? 4 * cups : 0);
                Wear(620, product.Milk ? 10 : 0);
                Wear(640, volume * cups / 50);
            });
        }

        private async Task Prepare(int run, int[] messages, Action count)
        {
            foreach (int message in messages)
            {
                await Task.Delay(StepTime);
                lock (_sync)
                {
                    if (_run != run)
                        return;
                    Change(() => _state.Numbers[MessageStateId] = message);
                }
            }
            await Task.Delay(StepTime * (3 - messages.Length));
            lock (_sync)
            {
                if (_run != run)
                    return;
                _run = 0;
                Change(() =>
                {
                    count();
                    SetState(Ready, 0);
                });
            }
        }

        private void SetState(int process, int message)
        {
            _state.Numbers[ProcessStateId] = process;
            _state.Numbers[MessageStateId] = message;
        }

        private void Count(string counter, int amount)
        {
            if (_line.Counters.TryGetValue(counter, out short id))
                Count(id, amount);
        }

        private void Count(short id, int amount)
        {
            if (id != 0)
                _state.Numbers[id] = Number(id) + amount;
        }

        // A maintenance state in percent (id) rises with use; at 100 its flag (id + 1) says the maintenance is due.
        private void Wear(short id, int percent)
        {
            if (percent <= 0)
                return;
            int value = Math.Min(100, Number(id) + percent);
            _state.Numbers[id] = value;
            if (value >= 100)
                _state.Numbers[(short)(id + 1)] = 1;
        }

        private void Reset(int first, int last)
        {
            foreach (short id in _state.Numbers.Keys.Where(id => id >= first && id <= last).ToList())
                _state.Numbers.Remove(id);
            foreach (short id in _state.Texts.Keys.Where(id => id >= first && id <= last).ToList())
                _state.Texts.Remove(id);
        }
    }
}
