% Stand-in for the tuProlog engine, its SWI-Prolog side: tuProlog.Prolog (Prolog.cs) runs
% this file with swipl --traditional and talks to it a line at a time. Commands come on
% standard input: consult(File) and solve(GoalText, Spy). Replies go out on the first
% standard output, tab-separated: ok | error Message | yes Value... | no. On the way come
% "spy Port Goal" lines and "call Object Method Argument..." lines; a call is answered on
% standard input with r(Result) or fail. What the theory writes goes to standard error.
:- set_prolog_flag(generate_debug_info, false).
:- op(800, xfx, <-), op(850, xfx, returns).
:- dynamic error_seen/1.
:- initialization(main, main).

main :-
    stream_property(Out, alias(user_output)), set_stream(Out, alias(bridge)),
    stream_property(Err, alias(user_error)), set_stream(Err, alias(user_output)),
    set_stream(user_input, encoding(utf8)), set_stream(Out, encoding(utf8)),
    repeat,
    read(user_input, Command),
    ( Command == end_of_file -> ! ; run(Command), fail ).

run(consult(File)) :-
    retractall(error_seen(_)),
    load_files(File, [if(true)]),
    ( error_seen(Message) -> reply("error\t~q", [Message]) ; reply("ok", []) ).
run(solve(Text, Spy)) :-
    (   catch(solve(Text, Spy, Bindings), E, (print_message(error, E), fail))
    ->  format(bridge, "yes", []),
        forall(member(_ = Value, Bindings), format(bridge, "\t~q", [Value])),
        reply("", [])
    ;   reply("no", [])
    ).

solve(Text, Spy, Bindings) :-
    term_string(Goal, Text, [variable_names(Bindings)]),
    ( Spy == true -> setup_call_cleanup(trace, once(Goal), nodebug) ; once(Goal) ).

reply(Format, Args) :-
    format(bridge, Format, Args), nl(bridge), flush_output(bridge).

:- multifile user:message_hook/3.
user:message_hook(Message, error, _) :- assertz(error_seen(Message)), fail.

user:prolog_trace_interception(Port, Frame, _, continue) :-
    functor(Port, Step, _), memberchk(Step, [call, exit, fail, redo]),
    prolog_frame_attribute(Frame, goal, Goal), !,
    reply("spy\t~a: \t~q", [Step, Goal]).
user:prolog_trace_interception(_, _, _, continue).

% name <- Method(Args) and name <- Method(Args) returns R call the object registered as name.
Object <- Method :- call_object(Object, Method, _).
(Object <- Method) returns Result :- call_object(Object, Method, Result).

call_object(Object, Method, Result) :-
    Method =.. [Name|Args],
    format(bridge, "call\t~a\t~a", [Object, Name]),
    forall(member(Arg, Args), argument(Arg)),
    reply("", []),
    read(user_input, Reply),
    Reply = r(Result).

argument(Atom) :- atom(Atom), !, atom_codes(Atom, Codes), atomic_list_concat(Codes, ',', Text), format(bridge, "\ta:~a", [Text]).
argument(Int) :- integer(Int), !, format(bridge, "\ti:~d", [Int]).
argument(Float) :- float(Float), !, format(bridge, "\tf:~w", [Float]).
argument(Term) :- format(bridge, "\tt:~q", [Term]).
