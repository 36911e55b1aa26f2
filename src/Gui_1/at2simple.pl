% at2simple.pl: the tutor's dialogue script, an expectation-based tutor on one conceptual
% physics problem. Each turn Tutor solves handlesac(X, []): X is the tutor's move, a list of
% quoted sentences. The state lives in stateTable; tutor's methods are called through <-.

% The expectations, in index order: aspect(I) gives the words of expectation I.
aspect(0, ['The keys fall with the same acceleration as the boy.'|T], T).
aspect(1, ['The only force acting on the keys and the boy is gravity.'|T], T).
aspect(2, ['The keys stay in front of the face of the boy.'|T], T).

question --> ['Hello, I am your tutor.',
    'A boy is in an elevator that falls freely. He holds his keys still in front of his face and lets go of them.',
    'What happens to the keys? Explain why.'].

hint(0) --> ['How does the acceleration of the keys compare with the acceleration of the boy?'].
hint(1) --> ['Which forces act on the keys and on the boy while they fall?'].
hint(2) --> ['Where are the keys, seen from the boy, while both of them fall?'].

% prompt(I, Completion): a sentence for the student to complete, and the words that complete it.
prompt(0, 'same equal') --> ['Compared with the acceleration of the boy, the acceleration of the keys is what?'].
prompt(1, 'gravity weight') --> ['The only force acting on the keys and on the boy is what force?'].
prompt(2, 'front face') --> ['While they fall, the keys stay where?'].

assertion(I) --> ['The point is this.'], aspect(I).

handlesac(Move, Rest) :- move(Move, Rest), stateTable <- 'SetValue'(lastmove, Move).

move --> {stateTable <- 'GetValue'(lastmove) returns '[]'}, !,
    {forall(aspect(I, _, _), (atom_number(Key, I), stateTable <- 'SetValue'(Key, false))),
     stateTable <- 'SetValue'(current_aspect, false)},
    question.
move --> {sac(question)}, !, ['That is a good question, but let us go on with the problem.'].
move --> {sac(metacognitive), focus(I)}, !, ['Here is a hint.'], hint(I).
move --> {sac(metacommunicative), stateTable <- 'GetValue'(lastmove) returns Last}, !, Last.
move --> {tutor <- 'UpdateCoverage'('3', '0.7')}, contribution.

contribution --> {tutor <- 'CheckAspectsCovered' returns true}, !,
    {tutor <- 'GenerateSummary' returns Summary},
    ['You have covered everything. To sum up:', Summary].
contribution --> feedback,
    {focus(I), tutor <- 'IncrementCycleCount',
     stateTable <- 'GetValue'(cycle_count) returns Count, tutor <- 'StringToInt'(Count) returns N},
    step(N, I).

step(1, I) --> !, hint(I).
step(2, I) --> !, prompt(I, _).
step(_, I) --> assertion(I).

% Feedback on the answer to a prompt just asked, else on the best cosine of the move.
feedback --> {prompted(Completion)}, !,
    (   {tutor <- 'StringMatch'(Completion) returns true ; tutor <- 'HighCosine'(Completion) returns true}
    ->  ['Right.']
    ;   ['Not quite.']
    ).
feedback --> {findall(C, (aspect(I, _, _), cosine(I, C)), Cs), max_list(Cs, Best)},
    (   {Best >= 0.7} -> ['Good.']
    ;   {Best >= 0.3} -> ['That is partly right.']
    ;   ['Let us think about it together.']
    ).

prompted(Completion) :-
    stateTable <- 'GetValue'(lastmove) returns Last,
    append(_, Prompt, Last), prompt(_, Completion, Prompt, []), !.

cosine(I, C) :-
    atom_concat(cosine, I, Key), stateTable <- 'GetValue'(Key) returns Value,
    tutor <- 'StringToDouble'(Value) returns C.

sac(Act) :- stateTable <- 'GetValue'(sac) returns Act.

% The expectation to work on: the current one, else the one SelectAspect gives.
focus(I) :- stateTable <- 'GetValue'(current_aspect) returns A, A \== false, !, atom_number(A, I).
focus(I) :- tutor <- 'SelectAspect' returns A, stateTable <- 'SetValue'(current_aspect, A), atom_number(A, I).
